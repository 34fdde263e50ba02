/*
 * Holds references and settings for spawning: a container position, a target, a current
 * replacement plus an original and four special alternatives, buffered position and rotation, a
 * random source, and spawn range, delay and reward numbers. No behaviour is defined here.
 */
using System.Collections.Generic;
using UnityEngine;

public class Event_Love_Spawner : MonoBehaviour
{
	public Helper2 helper;

	public Transform containerPosition;

	public Transform target;
	public Transform replace;
	public Transform replace_orig;
	public Transform replace_special01;
	public Transform replace_special02;
	public Transform replace_special03;
	public Transform replace_special04;
	private Vector3 posBuffer;
	private Quaternion rotBuffer;

	private System.Random rnd;
	private int spawnDelay = 1;
	private int spawnRange_min;
	private int spawnRange_max;
	private int killReward = 1;
	private bool gotPositions;

	public List<LandingSpot> landingsSpots = new List<LandingSpot>();
}
