/*
 * Holds the Christmas spawner's settings: the helper, the target and replacement transforms with
 * their variants, landing spots, spawn delay and range, a random source, and buffers for one
 * position and rotation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using GameDataEditor;

public class Event_XMas_Spawner : MonoBehaviour{

	public Helper2 helper;
	public Transform containerPosition;
	public Transform target, replace;
	public int spawnDelay;

	public Transform replace_orig, replace_special01, replace_special02, replace_special03, replace_special04;

	public List<LandingSpot> landingsSpots = new List<LandingSpot>();

	private Vector3 posBuffer;
	private Quaternion rotBuffer;

	private System.Random rnd;
	private int spawnRange_min;
	private int spawnRange_max;
	private bool gotPositions;

	private int killReward = 1;
}
