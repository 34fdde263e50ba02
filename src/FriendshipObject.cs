/*
 * Scatters each listed object to a random point above container with DOTween, plays a sound on
 * arrival, fades it out and destroys it, then destroys this object after 3.5 seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FriendshipObject : MonoBehaviour
{
    public Helper2 helper;
    public Transform container;
    public List<GameObject> objects = new List<GameObject>();

    System.Random rnd = new System.Random();


    void OnEnable()
    {
        if (helper == null)
        {
            helper = GameObject.Find("GameManager").GetComponent<Helper2>();
        }
    }

    public void createEffect()
    {
        var x = 0;
        var y = 0;
        var tt = 0f;
        foreach (GameObject obj in objects)
        {
            // x falls between -30 and 29 and y between 20 and 59. tt runs from 1.00 to 2.49
            // seconds, so with the 0.5 second fade each object finishes before the 3.5 second
            // self-destroy.
            x = rnd.Next(0, 60) - 30;
            y = rnd.Next(20, 60);
            tt = rnd.Next(100, 250) / 100f;
            obj.transform.DOMoveX(container.position.x + x, tt);
            obj.transform.DOMoveY(container.position.y + y, tt).OnComplete(() =>
            {
                helper.playSound("flow");
                obj.GetComponent<Image>().DOColor(new Color32(255, 255, 255, 0), 0.5f).OnComplete(() =>
                {
                    Destroy(obj);
                });
            });
        }
        Destroy(gameObject, 3.5f);
    }
}
