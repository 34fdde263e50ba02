/*
 * Shows a floating "+N" label that rises, fades and then destroys its container. The one-argument
 * version fades while moving up 30 units over 1 s. The version with a kind label rises 60 units
 * over 2 s, then fades over 0.5 s, 2.5 s in all.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NumberObject : MonoBehaviour
{
    public Transform container;
    public Text text_number;

    void OnEnable()
    {

    }

    public void createNumber(int number)
    {
        text_number.text = "+" + number;

        text_number.DOColor(new Color32(255, 255, 255, 0), 1);
        container.DOMoveY(container.position.y + 30, 1).OnComplete( () => 
        {
            Destroy(container.gameObject);
        });

    }

    public void createNumber(int number, string kind)
    {
        text_number.text = "+" + number + " " + kind;
        container.DOMoveY(container.position.y + 60, 2).OnComplete( () =>
        {
            text_number.DOColor(new Color32(255, 255, 255, 0), 0.5f).OnComplete( () =>
            {
                Destroy(container.gameObject);
            });

        });
    }
}
