/*
 * At start, takes the material colour of the GameManager's last cube, swaps in this component's
 * alpha, and applies the result as this renderer's "_Color".
 */
using UnityEngine;

public class SetAlphaPodium : MonoBehaviour
{
    public float alpha = 1f;

    void Start()
    {
        Color currentTowerColor = FindObjectOfType<GameManager>().lastCube.GetComponent<Renderer>().material.color;

        currentTowerColor.a = alpha;

        this.GetComponent<Renderer>().material.SetColor("_Color", currentTowerColor);

    }


}
