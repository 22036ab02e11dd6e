using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Cup that slides left and catches balls. Each caught ball scores its colour's points times
/// multiplier, shown in a popup that fades out.
/// </summary>
public class CupScript : MonoBehaviour {

	public ObscuredFloat speed; //cup's speed
    public ObscuredInt multiplier; //Score multiplier variable
	public ObscuredInt level; //Color levels of the cup
    ObscuredInt tempScore; //stocks the score in here to set the cup text
	public GameObject cupText;

	GameController gameController; //Game controller to access some integers
	float aplhacolor;
	bool startfade; //Text color start fade out
	int sounds; //sound setting, 0 plays sounds
	bool onlyOnce; //Boolean for the sounds not to happen too much times at once
	Color32 color; //Color of the cup
    Color32 tempcol; //Stocks the color of the text not to edit starting color in inspector
    public TextMesh pointMesh; //The Temporary point score textmesh

	// Use this for initialization
	public void Start () {

        // Gets GameController component in scene
        gameController = GetComponentInParent<GameController>();
		// The cup must sit under a GameController in the hierarchy. Speed and multiplier are read
		// once here, so later changes reach this cup only through ChangeSpeed and
		// ChangeMultiplier.
		speed = gameController.speed;
		multiplier = gameController.scoreMultiplier;

		//gets the sound settings to see whether play sound or not
        sounds = PlayerPrefs.GetInt("SoundSettings");

		// gives the cup velocity to the left with the speed ratio
        GetComponent<Rigidbody2D>().velocity = Vector2.left * speed;

		// Kept so each catch can restore full opacity after the fade has dimmed the popup.
		tempcol = pointMesh.color; //stocks the normal color of the temp score text
		pointMesh.text = string.Empty; //sets text nonvisible

        //Color set by the cups level
        switch(level){
		case 0:
			color = new Color32(255, 255, 0, 255);
			break;
		case 1:
			color = new Color32(154, 216, 36, 255);
			break;
		case 2:
			color = new Color32(238, 119, 11, 255);
			break;
		case 3:
			color = new Color32(0, 178, 255, 255);
			break;
		case 4:
			color = new Color32(223, 66, 149, 255);
			break;
		case 5:
			color = new Color32(0, 160, 0, 255);
			break;
		case 6:
			color = new Color32(32, 181, 188, 255);
			break;
		case 7:
			color = new Color32(248, 177, 239, 255);
			break;
		case 8:
			color = new Color32(33, 221, 135, 255);
			break;
		case 9:
			color = new Color32(255, 186, 0, 255);
			break;
		case 10:
			color = new Color32(39, 117, 253, 255);
			break;
		case 11:
			color = new Color32(147, 47, 255, 255);
			break;
		case 12:
			color = new Color32(221, 67, 52, 255);
			break;
        case 13:
            color = new Color32(255, 255, 255, 255);
            break;
        case 14:
            color = new Color32(255, 215, 0, 255);
            break;
        }
	}
		
	//for point text alphachanel fade out
	void Update(){
		// Lerp by 3 * deltaTime each frame fades a fixed share of what is left, not at a steady
		// rate. At 60 fps about 5% of the remaining alpha goes each frame.
		if (startfade) {
			pointMesh.color = Color.Lerp (pointMesh.color, Color.clear, 3 * Time.deltaTime);
		}
	}
	/// <summary>
	/// Triggered
	/// </summary>
	/// <param name="other">Colliders to collide with the current Collider.</param>
	void OnTriggerEnter2D(Collider2D other) {

        //count the ball if it hits the cup
        if ( other.tag == "Ball" ) {

            //just play sound on first hit
            if(onlyOnce == false && sounds == 0){
				// Set before Play so later catches by this cup stay silent, even if the sound is
				// still playing.
				onlyOnce = true;
                GetComponent<AudioSource>().Play();
            }
            //tags the ball as passed not to count the ball againg next time
            other.tag = "BallPassed";
			//set the color of the ball to the cirrespending color only this level
			if(other.GetComponent<SpriteRenderer> ().color != color && level != 0){
				// Recolouring happens after the tag change and before scoring, so points come from
				// the new colour.
				other.GetComponent<SpriteRenderer> ().color = color;
			}
            /////////////////Upadtes Scores and stuff

            if (other.GetComponent<SpriteRenderer>().color == new Color32(255, 255, 0, 255)) {
                gameController.score += 1*multiplier;
                gameController.ballCounter += 1;
				gameController.ballCounterForLevel += 1;
                gameController.AddScore();
				// tempScore is never reset, so the popup shows this cup's running total. Two
				// yellow catches at multiplier 2 show "4+".
				tempScore +=  1*multiplier;
				pointMesh.text = tempScore.ToString() + "+";
				// The visible text and reset colour are set on every catch, so a popup already
				// fading comes back to full.
				pointMesh.color = tempcol;
				// Restarting the timer keeps startfade false for another second after the latest
				// catch.
				StopAllCoroutines ();
				StartCoroutine (TempPointFade ());
            } 
			else if (other.GetComponent<SpriteRenderer>().color == new Color32(154, 216, 36, 255)) {
                gameController.score += 2*multiplier;
                gameController.ballCounter += 1;
				gameController.ballCounterForLevel += 1;
                gameController.AddScore();
				tempScore +=  2*multiplier;
				pointMesh.text = tempScore.ToString() + "+";
				pointMesh.color = tempcol;
				StopAllCoroutines ();
				StartCoroutine (TempPointFade ());
            } 
			else if (other.GetComponent<SpriteRenderer>().color == new Color32(238, 119, 11, 255)) {
                gameController.score += 3*multiplier;
                gameController.ballCounter += 1;
				gameController.ballCounterForLevel += 1;
                gameController.AddScore();
				tempScore +=  3*multiplier;
				pointMesh.text = tempScore.ToString() + "+";
				pointMesh.color = tempcol;
				StopAllCoroutines ();
				StartCoroutine (TempPointFade ());
            } 
			else if (other.GetComponent<SpriteRenderer>().color == new Color32(0, 178, 255, 255)) {
                gameController.score += 4*multiplier;
                gameController.ballCounter += 1;
				gameController.ballCounterForLevel += 1;
                gameController.AddScore();
				tempScore +=  4*multiplier;
				pointMesh.text = tempScore.ToString() + "+";
				pointMesh.color = tempcol;
				StopAllCoroutines ();
				StartCoroutine (TempPointFade ());
            } 
			else if (other.GetComponent<SpriteRenderer>().color == new Color32(223, 66, 149, 255)) {
                gameController.score += 5*multiplier;
                gameController.ballCounter += 1;
				gameController.ballCounterForLevel += 1;
                gameController.AddScore();
				tempScore +=  5*multiplier;
				pointMesh.text = tempScore.ToString() + "+";
				pointMesh.color = tempcol;
				StopAllCoroutines ();
				StartCoroutine (TempPointFade ());
            } 
			else if (other.GetComponent<SpriteRenderer>().color == new Color32(0, 160, 0, 255)) {
                gameController.score += 6*multiplier;
                gameController.ballCounter += 1;
				gameController.ballCounterForLevel += 1;
                gameController.AddScore();
				tempScore +=  6*multiplier;
				pointMesh.text = tempScore.ToString() + "+";
				pointMesh.color = tempcol;
				StopAllCoroutines ();
				StartCoroutine (TempPointFade ());
            } 
			else if (other.GetComponent<SpriteRenderer>().color == new Color32(32, 181, 188, 255)) {
                gameController.score += 7*multiplier;
                gameController.ballCounter += 1;
				gameController.ballCounterForLevel += 1;
                gameController.AddScore();
				tempScore +=  7*multiplier;
				pointMesh.text = tempScore.ToString() + "+";
				pointMesh.color = tempcol;
				StopAllCoroutines ();
				StartCoroutine (TempPointFade ());
            } 
			else if (other.GetComponent<SpriteRenderer>().color == new Color32(248, 177, 239, 255)) {
                gameController.score += 8*multiplier;
                gameController.ballCounter += 1;
				gameController.ballCounterForLevel += 1;
                gameController.AddScore();
				tempScore +=  8*multiplier;
				pointMesh.text = tempScore.ToString() + "+";
				pointMesh.color = tempcol;
				StopAllCoroutines ();
				StartCoroutine (TempPointFade ());
            } 
			else if (other.GetComponent<SpriteRenderer>().color == new Color32(33, 221, 135, 255)) {
                gameController.score += 9*multiplier;
                gameController.ballCounter += 1;
				gameController.ballCounterForLevel += 1;
                gameController.AddScore();
				tempScore +=  9*multiplier;
				pointMesh.text = tempScore.ToString() + "+";
				pointMesh.color = tempcol;
				StopAllCoroutines ();
				StartCoroutine (TempPointFade ());
            } 
			else if (other.GetComponent<SpriteRenderer>().color == new Color32(255, 186, 0, 255)) {
                gameController.score += 10*multiplier;
                gameController.ballCounter += 1;
				gameController.ballCounterForLevel += 1;
                gameController.AddScore();
				tempScore +=  10*multiplier;
				pointMesh.text = tempScore.ToString() + "+";
				pointMesh.color = tempcol;
				StopAllCoroutines ();
				StartCoroutine (TempPointFade ());
            } 
			else if (other.GetComponent<SpriteRenderer>().color == new Color32(39, 117, 253, 255)) {
                gameController.score += 11*multiplier;
                gameController.ballCounter += 1;
				gameController.ballCounterForLevel += 1;
                gameController.AddScore();
				tempScore +=  11*multiplier;
				pointMesh.text = tempScore.ToString() + "+";
				pointMesh.color = tempcol;
				StopAllCoroutines ();
				StartCoroutine (TempPointFade ());
            } 
			else if (other.GetComponent<SpriteRenderer>().color == new Color32(147, 47, 255, 255)) {
                gameController.score += 12*multiplier;
                gameController.ballCounter += 1;
				gameController.ballCounterForLevel += 1;
                gameController.AddScore();
				tempScore +=  12*multiplier;
				pointMesh.text = tempScore.ToString() + "+";
				pointMesh.color = tempcol;
				StopAllCoroutines ();
				StartCoroutine (TempPointFade ());
            } 
			else if (other.GetComponent<SpriteRenderer>().color == new Color32(221, 67, 52, 255)) {
                gameController.score += 13*multiplier;
                gameController.ballCounter += 1;
				gameController.ballCounterForLevel += 1;
                gameController.AddScore();
				tempScore +=  13*multiplier;
				pointMesh.text = tempScore.ToString() + "+";
				pointMesh.color = tempcol;
				StopAllCoroutines ();
				StartCoroutine (TempPointFade ());
            } 
            else if (other.GetComponent<SpriteRenderer>().color == new Color32(255, 255, 255, 255))
            {
                gameController.score += 14*multiplier;
                gameController.ballCounter += 1;
				gameController.ballCounterForLevel += 1;
                gameController.AddScore();
				tempScore +=  14*multiplier;
				pointMesh.text = tempScore.ToString() + "+";
				pointMesh.color = tempcol;
				StopAllCoroutines ();
				StartCoroutine (TempPointFade ());
            }
            else if (other.GetComponent<SpriteRenderer>().color == new Color32(255, 215,0, 255))
            {
                gameController.score += 15*multiplier;
                gameController.ballCounter += 1;
				gameController.ballCounterForLevel += 1;
                gameController.AddScore();
				tempScore +=  15*multiplier;
				pointMesh.text = tempScore.ToString() + "+";
				pointMesh.color = tempcol;
				StopAllCoroutines ();
				StartCoroutine (TempPointFade ());
            }
        }
	
        // destroy cup if exited camera view
        if ( other.tag == "Destroy" ) {
            Destroy(gameObject);
        }
    }

	//For time and alphachanel
	IEnumerator TempPointFade(){
		// The popup stays at full colour for one second, then Update begins the fade.
		startfade = false;
		yield return new WaitForSeconds(1);
		startfade = true;
	}

    //Changes the speed while playing
    void ChangeSpeed(float tempSpeed) {
        speed = tempSpeed;

        // Adding velocity to the left to move the cup with our speed
        GetComponent<Rigidbody2D>().velocity = Vector2.left * speed;
    }
	//Changes the multiplier while playing
	void ChangeMultiplier(ObscuredInt newMultiplier){
		// Only later catches use the new value. Points already added to tempScore and the score
		// stay as they are.
		multiplier = newMultiplier;
	}
}
