/*
 * Declares a MonoBehaviour with no members, so attaching it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class Shop : MonoBehaviour
{
}
