/*
 * Empty virtual click hook that subclasses override to handle clicks.
 */
using UnityEngine;

public class TalroDorButtonBase : MonoBehaviour
{
  public virtual void OnClicked()
  {
  }
}
