using UnityEngine;

/// <summary>
/// Base of the scene's main scripts. It holds the references they use without going through a
/// Helper2: the canvas, the shared sound source and the five game-mode managers.
/// </summary>
public class TalroDorHelper : MonoBehaviour {
	public CanvasManager canvasManager;
	public AudioSource audioSource;

	public GameManager gameManager;
	public GameManager_Hold gameManager_Hold;
	public GameManager_Time gameManager_Time;
	public GameManager_Tactics gameManager_Tactics;
	public GameManager_Lucky gameManager_Lucky;
}
