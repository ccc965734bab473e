/*
 * Tracks the score and the level's outcome, showing the game-over, win or pause panel and loading
 * scenes on request. GameOver and GameWin act only while neither flag is set, so whichever comes
 * first decides the outcome. Pausing sets time scale to 0, and enabling or disabling this
 * component sets it back to 1.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour
{
		public GameObject Exit;
		public GameObject bucket;
		public GameObject worm;

	#region scoreVars
		public int score = 0;
		public UILabel scoreText;
	#endregion
	#region levelComplete
		public int nextlevel;

	#endregion
	#region TensionReleated
		public GameObject pauseButton;
		public GameObject tensionBar;
	#endregion

	#region GameOverReleated
		public GameObject gameOverPanel;
		public UILabel gameOverText;
		public GameObject gameWinPanel;
		public UILabel gameWinText;
		public GameObject gamePausePanel;
		public UILabel gamePauseText;
	#endregion

		public enum GameOverReason
		{
				Hurdle,
				FishRanAway
		}
	
		public bool isGameOver;
		public bool isGameWin;
	
		// Use this for initialization
		void Start ()
		{

	
		}
		void OnEnable(){
			Time.timeScale=1f;
		}
		void OnDisable(){
			Time.timeScale=1f;
		}
	
		// Update is called once per frame
		void Update ()
		{
			scoreText.text = score.ToString ();




		
		}
		public void GameOver (GameOverReason reason)
		{
				// Checking both flags means a win cannot follow a loss, nor a loss a win.
				if (!isGameWin && !isGameOver) {
						isGameOver = true;
						gameOverPanel.SetActive (true);
						// The shown score is ten times the counted points, and a win adds 200, so
						// score 5 shows 50 on a loss and 250 on a win.
						gameOverText.text=""+score*10;
						pauseButton.SetActive(false);
						AdManager.instance.showInterstialAd();
				}
		
		}

		public void GameWin ()
		{

				if (!isGameWin && !isGameOver) {

						// Only levels 1 to 10 give the "level" item plus that number, and only
						// when its balance is below one, so replays add no duplicates.
						if (nextlevel < 11 && nextlevel > 0 && Soomla.Store.StoreInventory.GetItemBalance("level"+nextlevel)<1) {
							Soomla.Store.StoreInventory.GiveItem("level"+nextlevel,1);
						}
						StartCoroutine (GameWinRoutine());
						AdManager.instance.showInterstialAd();
				}
		
		}
	IEnumerator GameWinRoutine(){
			
		// Set before the two-second wait, so GameOver calls during the delay are ignored.
		isGameWin = true;
		
		worm.SetActive (true);
		
		yield return new WaitForSeconds (2f);
		gameWinPanel.SetActive (true);
		gameWinText.text=""+(score*10+200);
		pauseButton.SetActive(false);
		tensionBar.SetActive(false);

		}

		public void NextLevel ()
		{
				Application.LoadLevel (nextlevel);
		}

		public void restartlevel ()
		{
				Application.LoadLevel (Application.loadedLevel);
		}
		public void MainMenu(){
				Application.LoadLevel ("MainMenu");
		}
	public void pauseGame(){
		pauseButton.SetActive (false);
		
		Time.timeScale = 0f;
		gamePausePanel.SetActive (true);
	}
	public void resumeGame(){
		gamePausePanel.SetActive (false);
		pauseButton.SetActive (true);
		Time.timeScale = 1f;
	}
		public void AddScore (int amount)
		{
				score += amount;
		}
}
