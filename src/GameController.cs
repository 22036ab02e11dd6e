using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Holds the speed, multiplier, score and ball counts that the cups below it read and add to.
/// </summary>
public class GameController : MonoBehaviour {

	public ObscuredFloat speed; //cups' speed
	public ObscuredInt scoreMultiplier; //Score multiplier of the cups
	public ObscuredInt score; //Game score
	public int ballCounter; //Balls caught
	public int ballCounterForLevel; //Balls caught in this level
	public TextMesh scoreText; //Shows the score

	//Shows the current score
	public void AddScore(){
		scoreText.text = score.ToString();
	}
}
