/*
 * Holds inspector-set references and tuning numbers (timers, force, durability) for a breakable
 * present; no methods act on them here.
 */
using UnityEngine;

public class Event_Love_PresentObject : MonoBehaviour
{
	public Transform fragments;
	private Transform fragmentd;
	private bool broken;
	public Event_Love_Spawner spawnerSkript;
	public BoxCollider col;

	public float waitForRemoveCollider = 1f;
	public float waitForRemoveRigid = 10f;
	public float waitForDestroy = 2f;
	public float explosiveForce = 350f;
	public float durability = 5f;
}
