/*
 * At start, reads the material colour of the GameManager's last cube and applies it as "_Color" to
 * this object's renderer and to the five assigned podium objects, so all six share the tower's
 * colour.
 */
using UnityEngine;

public class SetColorPodium : MonoBehaviour
{

    public GameObject pod01;
    public GameObject pod02;
    public GameObject pod03;
    public GameObject pod04;
    public GameObject pod05;

    // Start is called before the first frame update
    public void Start()
    {

        // Every pod field must be assigned and carry a Renderer for these calls to succeed.
        Color currentTowerColor = FindObjectOfType<GameManager>().lastCube.GetComponent<Renderer>().material.color;

        this.GetComponent<Renderer>().material.SetColor("_Color", currentTowerColor);
        pod01.GetComponent<Renderer>().material.SetColor("_Color", currentTowerColor);
        pod02.GetComponent<Renderer>().material.SetColor("_Color", currentTowerColor);
        pod03.GetComponent<Renderer>().material.SetColor("_Color", currentTowerColor);
        pod04.GetComponent<Renderer>().material.SetColor("_Color", currentTowerColor);
        pod05.GetComponent<Renderer>().material.SetColor("_Color", currentTowerColor);

    }


}
