/*
 * Animates one reward icon flying from its spawn point to the on-screen target for its kind, then
 * credits the reward and removes itself. flowHome(amount, kind) stores both values, lets
 * setGraphic choose the visual and setEndMarker move the shared endMarker onto the target
 * transform for that kind, then starts the coroutine. The coroutine first drifts the icon toward a
 * random nearby point, then pulls it toward endMarker. Only when that pull ends does it pass
 * amount and kind to helper.setBalance. The object destroys itself at the end, so each instance
 * serves a single flight.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class MoveObject : MonoBehaviour
{
    public Helper2 helper;
    /// <summary>
    /// The transform that actually moves, scales and spins; the coroutine rewrites its position
    /// every frame and deactivates it on arrival.
    /// </summary>
    public Transform startMarker;

    public GameObject       graphic_dollar, graphic_expansion;
    public Image            image_flying;
    public Outline          image_outline;

    public Sprite sprite_gold, sprite_heart, sprite_energy, sprite_wheel, sprite_shuffle, sprite_adSkips, sprite_charges, sprite_dollar, sprite_expansion;
    public Sprite sprite_investors, sprite_promo, sprite_researcher, sprite_citizen, sprite_knowhow, sprite_cookie, sprite_waffle, sprite_letter, sprite_candle;
    public Sprite sprite_egg1, sprite_egg2, sprite_egg3, sprite_egg4, sprite_egg5, sprite_egg6, sprite_egg7, sprite_egg8, sprite_egg9;
    public Sprite sprite_timeSaver01, sprite_timeSaver02, sprite_timeSaver03, sprite_timeSaver04, sprite_timeSaver05, sprite_timeSaver06;
    public Sprite sprite_vip01, sprite_vip02, sprite_vip03, sprite_vip04, sprite_vip05, sprite_vip06, sprite_vip07, sprite_vip08;
    public Sprite sprite_bee, sprite_honey, sprite_icecream, sprite_topping, sprite_sweetsA, sprite_sweetsB, sprite_sweetsC, sprite_sweetsD;

    /// <summary>
    /// Shared destination whose position setEndMarker copies from one of the per-kind markers
    /// below; a kind that matches none of them leaves it wherever it already is.
    /// </summary>
    public Transform endMarker;
    public Transform endMarker_gold, endMarker_heart, endMarker_energy, endMarker_wheel, endMarker_wheel_02, endMarker_shuffle;
    public Transform endMarker_adSkips, endMarker_charges, endMarker_dollar, endMarker_expansion, endMarker_investors, endMarker_promo, endMarker_researcher, endMarker_citizen, endMarker_knowhow;
    public Transform endMarker_cookie, endMarker_letter, endMarker_egg, endMarker_inventory, endMarker_bee, endMarker_icecream, endMarker_halloween;

    /// <summary>
    /// Set by the public flowHome and read later by the coroutine and giveReward, so the credited
    /// value is the one passed at launch.
    /// </summary>
    double amount;
    string kind;
    /// <summary>
    /// startTime and journeyLength are reset at the start of each of the coroutine's two phases.
    /// </summary>
    float startTime;
    float journeyLength;
    private System.Random rnd = new System.Random();
    /// <summary>
    /// Units per second in the first phase; the second phase runs at twice this, 200.
    /// </summary>
    private float speed = 100f;

    /// <summary>
    /// The order matters: setEndMarker must place endMarker before the coroutine measures the
    /// distance to it.
    /// </summary>
    public void flowHome(double amount, string kind)
    {
        this.amount = amount;
        this.kind = kind;

        setGraphic();
        setEndMarker();

        StartCoroutine(flowHome());
    }

    /// <summary>
    /// Dollar and Expansion use dedicated child objects; every other kind reuses image_flying with
    /// a sprite, pixel size and outline mode chosen here. An unmatched kind still activates
    /// image_flying but leaves its sprite unchanged.
    /// </summary>
    private void setGraphic()
    {
        if (kind == "Dollar") { graphic_dollar.SetActive(true); }
        else if (kind == "Expansion") { graphic_expansion.SetActive(true); }
        else
        {
            image_flying.gameObject.SetActive(true);
                     // The third argument is the outline mode read by setGraphic_detailed: 0
                     // leaves the outline untouched, 1 enables it as configured, 2 enables it with
                     // a fixed color and offset. Any kind starting with Ice, such as IceC, takes
                     // the icecream sprite and is tinted afterwards.
                     if (kind == "Gold")                { setGraphic_detailed(sprite_gold, 35, 0); }
             else if (kind == "Heart")                 { setGraphic_detailed(sprite_heart, 35, 1); }
             else if (kind == "Energy")                { setGraphic_detailed(sprite_energy, 35, 1); }
             else if (kind == "Wheel")                 { setGraphic_detailed(sprite_wheel, 50, 0); }
             else if (kind == "Key")                   { setGraphic_detailed(sprite_shuffle, 35, 2); }
             else if (kind == "AdSkips")               { setGraphic_detailed(sprite_adSkips, 50, 2); }
             else if (kind == "Charges")               { setGraphic_detailed(sprite_charges, 35, 2); }
             else if (kind == "PrestigeNext")          { setGraphic_detailed(sprite_investors, 35, 2); }
             else if (kind == "Promotion")             { setGraphic_detailed(sprite_promo, 35, 2); }
             else if (kind == "Researcher")            { setGraphic_detailed(sprite_researcher, 35, 2); }
             else if (kind == "Citizen")               { setGraphic_detailed(sprite_citizen, 35, 2); }
             else if (kind == "Knowhow")               { setGraphic_detailed(sprite_knowhow, 35, 2); }
             else if (kind == "Cookie")                { setGraphic_detailed(sprite_cookie, 50, 0); }
             else if (kind == "Waffle")                { setGraphic_detailed(sprite_waffle, 50, 0); }
             else if (kind == "Letter")                { setGraphic_detailed(sprite_letter, 50, 0); }
             else if (kind == "Candle")                { setGraphic_detailed(sprite_candle, 60, 0); }
             else if (kind == "Egg1")                  { setGraphic_detailed(sprite_egg1, 50, 0); }
             else if (kind == "Egg2")                  { setGraphic_detailed(sprite_egg2, 50, 0); }
             else if (kind == "Egg3")                  { setGraphic_detailed(sprite_egg3, 50, 0); }
             else if (kind == "Egg4")                  { setGraphic_detailed(sprite_egg4, 50, 0); }
             else if (kind == "Egg5")                  { setGraphic_detailed(sprite_egg5, 50, 0); }
             else if (kind == "Egg6")                  { setGraphic_detailed(sprite_egg6, 50, 0); }
             else if (kind == "Egg7")                  { setGraphic_detailed(sprite_egg7, 50, 0); }
             else if (kind == "Egg8")                  { setGraphic_detailed(sprite_egg8, 50, 0); }
             else if (kind == "Egg9")                  { setGraphic_detailed(sprite_egg9, 50, 0); }
             else if (kind == "TimeSaver2h")           { setGraphic_detailed(sprite_timeSaver01, 50, 0); }
             else if (kind == "TimeSaver12h")          { setGraphic_detailed(sprite_timeSaver02, 50, 0); }
             else if (kind == "TimeSaver1d")           { setGraphic_detailed(sprite_timeSaver03, 50, 0); }
             else if (kind == "TimeSaver2d")           { setGraphic_detailed(sprite_timeSaver04, 50, 0); }
             else if (kind == "TimeSaver7d")           { setGraphic_detailed(sprite_timeSaver05, 50, 0); }
             else if (kind == "TimeSaver14d")          { setGraphic_detailed(sprite_timeSaver06, 50, 0); }
             else if (kind == "Boost2x1h")             { setGraphic_detailed(sprite_vip01, 50, 0); }
             else if (kind == "Boost2x12h")            { setGraphic_detailed(sprite_vip02, 50, 0); }
             else if (kind == "Boost10x1h")            { setGraphic_detailed(sprite_vip03, 50, 0); }
             else if (kind == "Boost10x12h")           { setGraphic_detailed(sprite_vip04, 50, 0); }
             else if (kind == "Boost25x1h")            { setGraphic_detailed(sprite_vip05, 50, 0); }
             else if (kind == "Boost25x12h")           { setGraphic_detailed(sprite_vip06, 50, 0); }
             else if (kind == "Boost100x1h")           { setGraphic_detailed(sprite_vip07, 50, 0); }
             else if (kind == "Boost100x12h")          { setGraphic_detailed(sprite_vip08, 50, 0); }
             else if (kind == "Bee")                   { setGraphic_detailed(sprite_bee, 60, 0); }
             else if (kind == "Honey")                 { setGraphic_detailed(sprite_honey, 40, 0); }
             else if (kind == "Honey2")                { setGraphic_detailed(sprite_honey, 40, 0); }
             else if (kind.StartsWith("Ice"))          { setGraphic_detailed(sprite_icecream, 40, 0); }
             else if (kind == "Topping")               { setGraphic_detailed(sprite_topping, 50, 0); }
             else if (kind == "SweetsA")               { setGraphic_detailed(sprite_sweetsA, 50, 0); }
             else if (kind == "SweetsB")               { setGraphic_detailed(sprite_sweetsB, 50, 0); }
             else if (kind == "SweetsC")               { setGraphic_detailed(sprite_sweetsC, 50, 0); }
             else if (kind == "SweetsD")               { setGraphic_detailed(sprite_sweetsD, 50, 0); }
            }
    }

    private void setGraphic_detailed(Sprite graphic, int size, int outline)
    {

        image_flying.sprite = graphic;
        // The sprite rect is forced square; for example, size 35 gives 35 by 35.
        image_flying.rectTransform.sizeDelta = new Vector2(size, size);
        // Mode 0 never disables the outline, so it keeps whatever state the component already had.
        if (outline > 0) { image_outline.enabled = true; }
        // Mode 2 overrides the color with alpha 128, half transparent, and uses a 2 by 2 offset.
        if (outline == 2) { image_outline.effectColor = new Color32(54,155,129,128); image_outline.effectDistance = new Vector2(2,2); }
        if (kind.StartsWith("Ice"))
        {
            // Strips the three-letter prefix, so IceA yields A; any suffix outside A to H leaves
            // the image color unchanged.
            string type = kind.Substring(3);
            if (type == "A") { image_flying.color = new Color32(255, 234, 114, 255); }
            if (type == "B") { image_flying.color = new Color32(128, 94, 51, 255); }
            if (type == "C") { image_flying.color = new Color32(227, 108, 108, 255); }
            if (type == "D") { image_flying.color = new Color32(255, 184, 30, 255); }
            if (type == "E") { image_flying.color = new Color32(128, 201, 93, 255); }
            if (type == "F") { image_flying.color = new Color32(130, 180, 221, 255); }
            if (type == "G") { image_flying.color = new Color32(214, 255, 255, 255); }
            if (type == "H") { image_flying.color = new Color32(210, 36, 155, 255); }
        }
    }

    /// <summary>
    /// Targets don't always follow the sprites: Waffle shares the cookie marker, Candle the letter
    /// marker, Honey and Honey2 the bee marker, and Topping the icecream marker. Every Egg and
    /// Sweets kind matches by prefix.
    /// </summary>
    private void setEndMarker()
    {


        if (kind == "Gold") { endMarker.position = endMarker_gold.position; }
        else if (kind == "Heart") { endMarker.position = endMarker_heart.position; }
        else if (kind == "Energy") { endMarker.position = endMarker_energy.position; }
        else if (kind == "Wheel")
        {
            // Wheel rewards head to a second wheel marker while the menu manager reports the store
            // menu.
            if (helper.uiMenuManager.menuKind == "store") { endMarker.position = endMarker_wheel_02.position; }
            else { endMarker.position = endMarker_wheel.position; }
        }
        else if (kind == "Key") { endMarker.position = endMarker_shuffle.position; }
        else if (kind == "AdSkips") { endMarker.position = endMarker_adSkips.position; }
        else if (kind == "Charges") { endMarker.position = endMarker_charges.position; }
        else if (kind == "Dollar") { endMarker.position = endMarker_dollar.position; }
        else if (kind == "Expansion") { endMarker.position = endMarker_expansion.position; }
        else if (kind == "PrestigeNext") { endMarker.position = endMarker_investors.position; }
        else if (kind == "Promotion") { endMarker.position = endMarker_promo.position; }
        else if (kind == "Researcher") { endMarker.position = endMarker_researcher.position; }
        else if (kind == "Citizen") { endMarker.position = endMarker_citizen.position; }
        else if (kind == "Knowhow") { endMarker.position = endMarker_knowhow.position; }
        else if (kind == "Cookie") { endMarker.position = endMarker_cookie.position; }
        else if (kind == "Waffle") { endMarker.position = endMarker_cookie.position; }
        else if (kind == "Letter") { endMarker.position = endMarker_letter.position; }
        else if (kind == "Candle") { endMarker.position = endMarker_letter.position; }
        else if (kind.StartsWith("Egg")) { endMarker.position = endMarker_egg.position; }
        else if (kind.StartsWith("Time") || kind.StartsWith("Boost"))
        {
            // The prefix match covers all TimeSaver and Boost kinds: in the store they fly to the
            // inventory marker, elsewhere to the wheel marker.
            if (helper.uiMenuManager.menuKind == "store") { endMarker.position = endMarker_inventory.position; }
            else { endMarker.position = endMarker_wheel.position; }
        }
        else if (kind == "Bee") { endMarker.position = endMarker_bee.position; }
        else if (kind == "Honey") { endMarker.position = endMarker_bee.position; }
        else if (kind == "Honey2") { endMarker.position = endMarker_bee.position; }
        else if (kind.StartsWith("Ice")) { endMarker.position = endMarker_icecream.position; }
        else if (kind == "Topping") { endMarker.position = endMarker_icecream.position; }
        else if (kind.StartsWith("Sweets")) { endMarker.position = endMarker_halloween.position; }
    }

    /// <summary>
    /// A two-phase flight driven frame by frame with yield return null, so both phases are timed
    /// against Time.time rather than a fixed frame count.
    /// </summary>
    IEnumerator flowHome()
    {
        // Dollar and Expansion also pulse: two yoyo loops of 0.8 s scale up to 1.5 and back, 1.6 s
        // in all.
        if(kind=="Dollar" || kind == "Expansion") { startMarker.DOScale(1.5f, 0.8f).SetLoops(2, LoopType.Yoyo); } //PingPong
        // One full spin about the Y axis over one second, running alongside the movement.
        startMarker.DORotate(new Vector3(0, 360, 0), 1, RotateMode.FastBeyond360);
        // Punch-Up
        Vector3 rndVector = new Vector3(rnd.Next(-100, 100), rnd.Next(0, 100), 0);
        // rnd.Next gives -100 to 99 horizontally and 0 to 99 upward; the resulting punch target
        // stays fixed for the whole first phase.
        var punchVector = startMarker.position + rndVector;

        // Keep a note of the time the movement started.
        startTime = Time.time;

        // Calculate the journey length.
        journeyLength = Vector3.Distance(startMarker.position, endMarker.position);

        // Set some other needed variables.
        float distCovered = 0;
        float fracJourney = 0;
        // Phase length in seconds: Next(50,150) gives 50 to 149, so 0.5 to 1.49 s; for example,
        // 120 becomes 1.2 s.
        float punchTime = (float)rnd.Next(50, 150) / 100; //0,5 til 1,5s

        // Lerp starts from the current position each frame, so the icon eases toward punchVector
        // by a growing share of what remains. That share is divided by the distance to endMarker,
        // not to punchVector: with that distance at 400, after 1 s t is 100/400 = 0.25.
        while (Time.time - startTime < punchTime) //1,5s lang punchen
        {
            // Distance moved = time * speed.
            distCovered = (Time.time - startTime) * speed;

            // Fraction of journey completed = current distance divided by total distance.
            fracJourney = distCovered / journeyLength;

            // Set our position as a fraction of the distance between the startMarker and the punch target.
            startMarker.transform.position = Vector3.Lerp(startMarker.position, punchVector, fracJourney);
            yield return null;
        }

        // Keep a note of the time the movement started.
        startTime = Time.time;

        // Calculate the journey length.
        journeyLength = Vector3.Distance(startMarker.position, endMarker.position);
        // Set some other needed variables.

        distCovered = 0;
        fracJourney = 0;
        Vector3 start = startMarker.position;

        // Second phase: the distance is remeasured from where the punch ended and speed doubles to
        // 200. The loop ends once t reaches 0.275; for a 400-unit gap that is after 0.55 s, since
        // 200 × 0.55 / 400 = 0.275. Because each frame lerps from the current position, the icon
        // is then usually much nearer than 27.5 percent of the way, by an amount that depends on
        // the frame rate.
        while (fracJourney < 0.275f)
        {
            // Distance moved = time * speed.
            distCovered = (Time.time - startTime) * speed*2;

            // Fraction of journey completed = current distance divided by total distance.
            fracJourney = distCovered / journeyLength;

            // Set our position as a fraction of the distance between the startMarker and endMarker.
            startMarker.transform.position = Vector3.Lerp(startMarker.position, endMarker.position, fracJourney);
            yield return null;
        }
        // The reward is credited only after arrival, so anything that ends the coroutine earlier
        // also skips the credit.
        giveReward();
        helper.playSound("flow");
        startMarker.gameObject.SetActive(false);
        // Ends this instance; each further flight needs a new MoveObject.
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Passes amount to helper.setBalance under the same kind string that chose the sprite and the
    /// target.
    /// </summary>
    private void giveReward()
    {
        helper.setBalance(amount,kind);
    }


}
