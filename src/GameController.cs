/*
 * Runs a number-chaining puzzle as a state machine kept in the shared state field. While in
 * Control, a drag builds a chain of orthogonally adjacent tiles whose values rise by one. On
 * release, a one-tile chain is cleared; a longer chain is scored, its last tile grows and the rest
 * are destroyed. Update then waits on counters for destruction to finish, refills the board by
 * dropping tiles and spawning new ones at the top, waits for the moves, and checks whether any
 * legal step remains. Screen changes go through WhiteEffect: its middle callback swaps camera and
 * UI while the screen is white, and its end callback sets the next state.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Only Control accepts board input, and most menu buttons need Menu. Destroy,
    /// CreateNewElement, MoveElement and CheckOutMove form the refill pipeline. Effect is held
    /// during fades and MovingCamera during page swipes.
    /// </summary>
    public enum State
    {
        CreateLevel,
        Control,
        Destroy,
        CreateNewElement,
        MoveElement,
        CheckOutMove,
        Over,
        Menu,
        MovingCamera,
        Effect,
        Tutorial,
    }
    public State state;
    public BoardController boardController;
    /// <summary>
    /// The current chain in drag order; its last entry is the tile the next step must connect from.
    /// </summary>
    public List<Element> matchedElements = new List<Element>();
    /// <summary>
    /// Compared in Update against matchedElements.Count to decide when destruction has finished;
    /// UpListener zeroes it before destruction starts.
    /// </summary>
    public int countDestroyedElement;
    /// <summary>
    /// Compared with countMovedElement in Update; zeroed in CreateNewElements, while
    /// countMovedElement is zeroed in MoveAllElement.
    /// </summary>
    public int countMustMoveElement;
    public int countMovedElement ;
    /// <summary>
    /// Per column, how many tiles have been spawned during the current refill; used to stack spawn
    /// positions above the board.
    /// </summary>
    public int[] countCreatedElements = new int[BoardController.COL_BOARD];
    private int score;
    private int best;
    /// <summary>
    /// Score of the last finished game, persisted under "lastscore" and used in the Facebook post.
    /// </summary>
    private int lastscore;

    public tk2dTextMesh textScore;
    public WhiteEffect whiteEffect;
    //UI and link
    public GameObject[] ingameBar;
    public GameObject[] menuBar;
	public GameObject[] tutBar;
    public tk2dUIItem btnPause;
    public tk2dUIItem btnResume;
    public tk2dUIItem btnNewGame;
    public tk2dUIItem btnTutorial;
	public tk2dUIItem btnEndTutorial;
    public tk2dUIItem btnShareFB;
    public tk2dUIItem btnGC;
    public tk2dUIItem btnMore;
    public tk2dUIItem btnRate;
    public tk2dUIItem btnLikeUs;
    public tk2dTextMesh overScore;
    public tk2dTextMesh overBest;
    public tk2dTextMesh bestBestScore;
    public ScrollCamera scroll;
	public ScrollCamera scrollTut;
    public BoardBest boardBest;
    public FBController fbController;
    public CGoogleAnalytics ga;
    //audio
    public AudioClip buttonSound;
    public AudioClip[] dotSounds;
    public AudioClip overSound;

    void Start()
    {
        Application.targetFrameRate = 30;
        ga.analytics.TrackSession(true);
        btnPause.OnClick += ButtonMenuListener;
        btnResume.OnClick += ButtonResumeListener;
        btnNewGame.OnClick += ButtonRetryListener;
        btnTutorial.OnClick += ButtonTutorialListener;
		btnEndTutorial.OnClick += ButtonEndTutorial;
        btnShareFB.OnClick += ButtonPublishFacebookListener;
        btnGC.OnClick += ButtonGCListener;
        btnMore.OnClick += ButtonMoreListener;
        btnRate.OnClick += ButtonRateListener;
        btnLikeUs.OnClick += ButtonLikeUsListener;
        //UI & Scene
        Application.targetFrameRate = 60;
        // The board is built here even when the tutorial is shown first, so it is ready once play
        // starts.
        SetupNewGame();

        if (PlayerPrefs.HasKey("lastscore"))
        {
            lastscore = PlayerPrefs.GetInt("lastscore");                                        
        }
        else
        {
            lastscore = 0;                                                                      
        }
        UpdateTextMesh(overScore, lastscore.ToString());
        //best score
        if (PlayerPrefs.HasKey("best"))
        {
            best = PlayerPrefs.GetInt("best");
        }
        else
        {
            best = 0;
        }
        UpdateTextMesh(overBest, best.ToString());
        UpdateTextMesh(bestBestScore, best.ToString());
		// A missing "first" key means first launch: jump to the tutorial area at y 2200 without a
		// fade. ButtonEndTutorial later writes the key.
		if(!PlayerPrefs.HasKey("first")){
			Camera.main.transform.position = new Vector3(0,2200,Camera.main.transform.position.z);
			foreach(GameObject obj in tutBar){
				obj.SetActive(true);
			}
			foreach(GameObject obj in menuBar){
				obj.SetActive(false);
			}
			foreach(GameObject obj in ingameBar){
				obj.SetActive(false);
			}
			scrollTut.UpdatePage(1);
			state = GameController.State.Tutorial;
			ga.analytics.TrackAppview("Tutorial");
		}
    }

    /// <summary>
    /// Resets score, chain and spawn counters and rebuilds the board, but leaves state to the
    /// caller. It runs at start, for a new game and right after game over, so the board behind the
    /// menu is already fresh.
    /// </summary>
    public void SetupNewGame()
    {
        fbController.ResetPostedFB();
        AdMobController.ShowNewBanner();
        score = 0;
        UpdateTextMesh(textScore, score.ToString());
        matchedElements = new List<Element>();
        countCreatedElements = new int[BoardController.COL_BOARD];
        boardController.InitBoard();
        ga.analytics.TrackEvent("function_called", "create_newgame");
    }

    /// <summary>
    /// Input runs first, then the two waiting states poll their counters each frame. Reaching the
    /// target moves the pipeline on to refill, or to the end-of-move check.
    /// </summary>
    void Update()
    {
        //update 3 state
        GameInput();
        if (state == State.Destroy)
        {
            if (countDestroyedElement == matchedElements.Count)
            {
                matchedElements.Clear();
                state = State.CreateNewElement;
                CreateNewElements();
            }
        }
        else if (state == State.MoveElement)
        {
            if (countMovedElement == countMustMoveElement)
            {
                state = State.CheckOutMove;
                CheckOver();
            }
        }

        //ingame ui
        UpdateTextMesh(textScore, score.ToString());
    }

    /// <summary>
    /// Menu buttons act only in Menu, so taps during a fade (Effect) or a swipe (MovingCamera) are
    /// ignored.
    /// </summary>
    public void ButtonRetryListener()
    {
        if (state == State.Menu)
        {
            tk2dUIAudioManager.Instance.Play(buttonSound);
            ga.analytics.TrackEvent("button_press", "retry");
            whiteEffect.StartEffect(MiddleEffectNew, EndEffectNew);
        }
    }
    public void ButtonGCListener()
    {
        if (state == State.Menu)
        {
            tk2dUIAudioManager.Instance.Play(buttonSound);
            ga.analytics.TrackEvent("button_press", "open_leaderboard");
            SocialPlatform.OpenLeaderboard(best, "YOUR_LEADERBOARD_ID");
        }
    }
    public void ButtonRateListener()
    {
        if (state == State.Menu)
        {
            tk2dUIAudioManager.Instance.Play(buttonSound);
            ga.analytics.TrackEvent("button_press", "rate_game");
            SocialPlatform.OpenAppInStore();
        }
    }

    public void ButtonMoreListener()
    {
        if (state == State.Menu)
        {
            tk2dUIAudioManager.Instance.Play(buttonSound);
            ga.analytics.TrackEvent("button_press", "more_games");
            SocialPlatform.OpenPublisherPageInStore();
        }
    }
    public void ButtonLikeUsListener()
    {
        if (state == State.Menu)
        {
            tk2dUIAudioManager.Instance.Play(buttonSound);
            ga.analytics.TrackEvent("button_press", "like_us_on_fb");
            SocialPlatform.OpenPublisherPageInFacebook();
        }
    }
	
	/// <summary>
	/// No state check here; a tap during a fade is still dropped by WhiteEffect.StartEffect. With
	/// the key set, the tutorial was opened from the menu and returns there; otherwise the first
	/// launch is marked done and play starts.
	/// </summary>
	public void ButtonEndTutorial(){
		tk2dUIAudioManager.Instance.Play(buttonSound);
		if(PlayerPrefs.HasKey("first")){
			whiteEffect.StartEffect(MiddleEffectIngame,EndEffectIngame);
		}
		else{
			ga.analytics.TrackEvent("function_called", "first_game");
			PlayerPrefs.SetInt("first",1);
			whiteEffect.StartEffect(MiddleEffectMenu,EndEffectMenu);
		}
	}

    public void ButtonTutorialListener()
    {
        if (state == State.Menu)
        {
            tk2dUIAudioManager.Instance.Play(buttonSound);
            ga.analytics.TrackEvent("button_press", "go_tutorial");
			whiteEffect.StartEffect(MiddleEffectGoTutorial,EndEffectGoTutorial);
        }
    }

    public void ButtonMenuListener()
    {
        if (state == State.Control)
        {
            tk2dUIAudioManager.Instance.Play(buttonSound);
            ga.analytics.TrackEvent("button_press", "go_menu");
            AdMobController.ShowNewBanner();
            whiteEffect.StartEffect(MiddleEffectIngame, EndEffectIngame);
        }
    }

    public void ButtonPublishFacebookListener()
    {
        if (state == State.Menu)
        {
            tk2dUIAudioManager.Instance.Play(buttonSound);
            ga.analytics.TrackEvent("button_press", "post_facebook");
            // Posts lastscore, the result of the most recently finished game, not the running
            // score.
            fbController.PostStatus("Connect Number", "My score is " + lastscore + " . Play with me", FBCallBack);
        }
    }
    void FBCallBack(FBResult result)
    {
        if (result.Error != null)
        {
            Debug.Log("FBResult Error : " + result.Error);
            ga.analytics.TrackEvent("function_called", "publish_facebook_delegate", "error : " + result.Error);
        }
        else
        {
            Debug.Log("Share FB complete");
            ga.analytics.TrackEvent("function_called", "publish_facebook_delegate", "success");
        }
    }
    /// <summary>
    /// Returns from the menu to the running game without resetting it; the Menu effect pair only
    /// swaps UI and sets Control.
    /// </summary>
    public void ButtonResumeListener()
    {
        tk2dUIAudioManager.Instance.Play(buttonSound);
        ga.analytics.TrackEvent("button_press", "resume");
        whiteEffect.StartEffect(MiddleEffectMenu, EndEffectMenu);
    }

    /// <summary>
    /// Camera pages are 700 units apart. Here x 0 is page 2, matching UpdatePage(2) below, while
    /// MiddleEffectOver puts x -700 on page 1.
    /// </summary>
    public void MiddleEffectIngame()
    {
        //camera
        Camera.main.transform.position = new Vector3(0, 1100, Camera.main.transform.position.z);
        //update space

        foreach (GameObject obj in ingameBar)
        {
            obj.SetActive(false);
        }
		foreach (GameObject obj in tutBar)
		{
			obj.SetActive(false);
		}
        foreach (GameObject obj in menuBar)
        {
            obj.SetActive(true);
        }
        RefreshBestScore();
		scroll.UpdatePage(2);
    }

    public void EndEffectIngame()
    {
        state = GameController.State.Menu;
        ga.analytics.TrackAppview("Menu");
    }

    public void MiddleEffectMenu()
    {
        Camera.main.transform.position = new Vector3(0, 0, Camera.main.transform.position.z);
        //update space
        foreach (GameObject obj in ingameBar)
        {
            obj.SetActive(true);
        }
        foreach (GameObject obj in menuBar)
        {
            obj.SetActive(false);
        }
		foreach (GameObject obj in tutBar)
        {
            obj.SetActive(false);
        }
    }

    public void EndEffectMenu()
    {
        state = GameController.State.Control;
        ga.analytics.TrackAppview("Ingame");
    }

    public void MiddleEffectNew()
    {
        Camera.main.transform.position = new Vector3(0, 0, Camera.main.transform.position.z);
        //update space
        foreach (GameObject obj in ingameBar)
        {
            obj.SetActive(true);
        }
        foreach (GameObject obj in menuBar)
        {
            obj.SetActive(false);
        }
        SetupNewGame();
    }

    public void EndEffectNew()
    {
        state = GameController.State.Control;
        ga.analytics.TrackAppview("Ingame");
    }

    /// <summary>
    /// Runs while the screen is white. Best score and a snapshot of the final board are saved
    /// before SetupNewGame replaces the board. RefreshBestScore runs after the save, so boardBest
    /// is reinitialised once the new values are written.
    /// </summary>
    public void MiddleEffectOver()
    {
        Camera.main.transform.position = new Vector3(-700, 1100, Camera.main.transform.position.z);
        //update space

        foreach (GameObject obj in ingameBar)
        {
            obj.SetActive(false);
        }
        foreach (GameObject obj in menuBar)
        {
            obj.SetActive(true);
        }

        //new score

        if (score > best)
        {
            best = score;
            SaveBestScore();
        }

        lastscore = score;
        //update last score
        UpdateTextMesh(overScore, lastscore.ToString());
        UpdateTextMesh(overBest, best.ToString());
        PlayerPrefs.SetInt("lastscore", lastscore);
        PlayerPrefs.SetInt("best", best);
        RefreshBestScore();
        SetupNewGame();
        scroll.UpdatePage(1);
    }

    public void EndEffectOver()
    {
        state = GameController.State.Menu;
        ga.analytics.TrackAppview("GameOver");
    }
	
	/// <summary>
	/// Leaves ingameBar alone, since this is reached only from Menu, where MiddleEffectIngame or
	/// MiddleEffectOver already hid it.
	/// </summary>
	public void MiddleEffectGoTutorial()
    {
	Camera.main.transform.position = new Vector3(0, 2200, Camera.main.transform.position.z);
		foreach (GameObject obj in tutBar)
		{
			obj.SetActive(true);
		}
	    foreach (GameObject obj in menuBar)
        {
            obj.SetActive(false);
        }
		scrollTut.UpdatePage(1);
    }

    public void EndEffectGoTutorial()
    {
        state = GameController.State.Tutorial;
        ga.analytics.TrackAppview("Tutorial");
    }

    /// <summary>
    /// True from mouse-down until mouse-up, so MoveListener is polled every frame while the button
    /// is held.
    /// </summary>
    bool isMove;
    //Input controll
    public void GameInput()
    {
        if (state == State.Control)
        {
            if (Input.GetMouseButtonDown(0))
            {
                isMove = true;
            }
            if (isMove)
            {
                MoveListener();
            }
            if (Input.GetMouseButtonUp(0))
            {
                isMove = false;
                UpListener();
            }
        }
    }

    /// <summary>
    /// Scoring is the sum of chain values times chain length; for example, 2→3→4 gives (2+3+4)×3 =
    /// 27. The last tile is grown and removed from the list before the rest are destroyed, so
    /// matchedElements then holds exactly the tiles Update waits on.
    /// </summary>
    public void UpListener()
    {
        if (state == State.Control)
        {
            //if matchedElements.count > 1 destroy
            foreach (Element e in matchedElements)
            {
                // Lines are disconnected for every chain, a single tile included, before the
                // length check.
                e.DisconnectLine();
            }
            if (matchedElements.Count > 1)
            {
                state = State.Destroy;
                int sumscore = 0;
                foreach (Element e in matchedElements)
                {
                    sumscore += e.valueElement;
                }
                sumscore *= matchedElements.Count;
                score += sumscore;
                GetLastMatchedElement().Grown();
                matchedElements.Remove(GetLastMatchedElement());
                countDestroyedElement = 0;
                foreach (Element e in matchedElements)
                {
                    e.DestroyElement();
                }
            }
            else
            {
                // A single tile scores nothing; clearing the list lets the next touch-down start a
                // fresh chain.
                matchedElements.Clear();
            }
        }
    }

    public void MoveListener()
    {
        // A chain only grows once it has a first tile, which Element.TouchDownListener adds on
        // touch-down.
        if (matchedElements.Count > 0)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // Only colliders tagged "Element" count; the ray hits nothing else usefully.
            if (Physics.Raycast(ray, out hit) && hit.collider.tag.Equals("Element"))
            {
                Element element = hit.collider.gameObject.GetComponent<Element>();
                if (!matchedElements.Contains(element))
                {
                    if (CheckCorrectDot(element))
                    {
                        element.StartEffect();
                        GetLastMatchedElement().ConnectLineTo(element.transform.position);
                        matchedElements.Add(element);
                        PlaySoundDot();
                    }
                }
                else
                {
                    // Dragging back onto the second-to-last tile undoes one step; for example,
                    // chain 1→2→3 dragged back over 2 drops 3. Other tiles already in the chain
                    // are ignored, so the path cannot cross itself.
                    if ((matchedElements.Count > 1) && (element == matchedElements[matchedElements.Count - 2]))
                    {
                        matchedElements[matchedElements.Count - 2].StartEffect();
                        matchedElements[matchedElements.Count - 2].DisconnectLine();
                        GetLastMatchedElement().DisconnectLine();
                        matchedElements.Remove(matchedElements[matchedElements.Count - 1]);
                        PlaySoundDot();
                    }
                }
            }

        }
    }

    public void PlaySoundDot()
    {
        // The first dotSounds.Length steps play the clips in order; after that the index wraps
        // around, e.g. with 5 clips a 7-tile chain plays clip 1.
        if (matchedElements.Count <= dotSounds.Length)
        {
            tk2dUIAudioManager.Instance.Play(dotSounds[matchedElements.Count - 1]);
        }
        else
        {
            tk2dUIAudioManager.Instance.Play(dotSounds[(matchedElements.Count - dotSounds.Length - 1) % dotSounds.Length]);
        }
    }

    /// <summary>
    /// Accepts a tile only if its value is exactly one more than the chain's last tile and it sits
    /// one column or one row away in a straight line. For example, from value 4 at col 1, row 2,
    /// value 5 at col 2, row 2 passes, but at col 2, row 3 (diagonal) it fails. The chain must be
    /// non-empty.
    /// </summary>
    public bool CheckCorrectDot(Element element)
    {
        if (element.valueElement == GetLastMatchedElement().valueElement + 1)
        {
            if (((element.col == GetLastMatchedElement().col - 1) || (element.col == GetLastMatchedElement().col + 1)) &&
                    (element.row == GetLastMatchedElement().row))
            {
                return true;
            }
            else if (((element.row == GetLastMatchedElement().row - 1) || (element.row == GetLastMatchedElement().row + 1)) &&
                    (element.col == GetLastMatchedElement().col))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Drives the refill loop in CreateNewElements: true while any cell is still empty.
    /// </summary>
    public bool CheckHasNullElement()
    {
        Debug.Log("CheckHasNullElement");
        for (int i = 0; i < BoardController.ROW_BOARD; i++)
        {
            for (int j = 0; j < BoardController.COL_BOARD; j++)
            {
                if (boardController.boardElements[j, i] == null)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Moves at most one tile one row per call. An empty cell below row 3 pulls down the tile
    /// directly above it, and an empty row 3 spawns a new tile. Repeated passes let tiles fall
    /// several rows, with one AddPositionMove call per row descended.
    /// </summary>
    public void CheckMoveAElement(int col, int row)
    {
        Debug.Log("CheckMoveAElement col:" + col + " - row:" + row);
        if (boardController.boardElements[col, row] == null)
        {
            //check next
            if (row < 3)
            {
                if (boardController.boardElements[col, row + 1] != null)
                {
                    //move next row +1
                    AddPathForElement(col, row + 1, col, row);
                }
            }
            else
            {
                //create
                countCreatedElements[col] += 1;
                // Each spawn in a column starts one cell higher than the previous one. The first
                // new tile sits DISTANCE_CELL above its cell and the second twice that, so they
                // fall without overlapping.
                boardController.CreateElement(boardController.boardCellPos[col, row] + new Vector3(0, BoardController.DISTANCE_CELL * countCreatedElements[col], 0), col, row);
                boardController.boardElements[col, row].AddPositionMove(boardController.boardCellPos[col, row]);
            }
        }
    }

    /// <summary>
    /// Gives the tile a new target position, updates its own col/row, then moves the reference in
    /// boardElements. The reference must be copied before the source cell is nulled.
    /// </summary>
    public void AddPathForElement(int colFrom, int rowFrom, int colTo, int rowTo)
    {

        boardController.boardElements[colFrom, rowFrom].AddPositionMove(boardController.boardCellPos[colTo, rowTo]);
        boardController.boardElements[colFrom, rowFrom].col = colTo;
        boardController.boardElements[colFrom, rowFrom].row = rowTo;
        boardController.boardElements[colTo, rowTo] = boardController.boardElements[colFrom, rowFrom];
        boardController.boardElements[colFrom, rowFrom] = null;
    }

    public void MoveAllElement()
    {
        Debug.Log("MoveAllElement");
        // Zeroed before any move starts; then every tile on the board, moved or not, gets
        // StartMove.
        countMovedElement = 0;
        for (int i = 0; i < BoardController.ROW_BOARD; i++)
        {
            for (int j = 0; j < BoardController.COL_BOARD; j++)
            {
                if (boardController.boardElements[j, i] != null)
                {
                    boardController.boardElements[j, i].StartMove();
                }
            }
        }
    }

    /// <summary>
    /// Example for one column with rows 0 and 1 empty. Pass one moves the row 2 tile to row 1 and
    /// the row 3 tile to row 2, then spawns one tile. Pass two moves those down to rows 0, 1 and 2
    /// and spawns a second, after which no cell is empty.
    /// </summary>
    public void CreateNewElements()
    {
        Debug.Log("CreateNewElements");
        countMustMoveElement = 0;
        for (int i = 0; i < BoardController.COL_BOARD; i++)
        {
            countCreatedElements[i] = 0;
        }
        while (CheckHasNullElement())
        {
            for (int i = 0; i < BoardController.ROW_BOARD; i++)
            {
                for (int j = 0; j < BoardController.COL_BOARD; j++)
                {
                    CheckMoveAElement(j, i);
                }
            }
        }
        // State becomes MoveElement before moves start, so Update begins comparing the move
        // counters.
        state = State.MoveElement;
        MoveAllElement();
    }

    /// <summary>
    /// Setting Over before the fade keeps input off. The fade then sets Effect, and EndEffectOver
    /// lands in Menu.
    /// </summary>
    public void CheckOver()
    {
        state = State.CheckOutMove;
        if (CheckOutMove())
        {
            tk2dUIAudioManager.Instance.Play(overSound);
            state = State.Over;
            whiteEffect.StartEffect(MiddleEffectOver, EndEffectOver);
            Debug.Log("Lose");
        }
        else
        {
            state = State.Control;
        }
    }

    /// <summary>
    /// Returns true (game over) only when no tile has an orthogonal neighbour worth exactly one
    /// more, so no two-tile chain can start anywhere. Neighbours come from each tile's own col/row,
    /// with 3 as the last column and row index. It reads every cell, so it runs only after the
    /// refill has filled the board.
    /// </summary>
    public bool CheckOutMove()
    {
        Element[,] matrixElement = boardController.boardElements;
        Element element;
        int maxcol = matrixElement.GetLength(0);
        int maxrow = matrixElement.GetLength(1);
        for (int i = 0; i < maxcol; i++)
        {
            for (int j = 0; j < maxrow; j++)
            {
                element = matrixElement[i, j];
                if ((element.col > 0) && (element.valueElement + 1 == boardController.boardElements[element.col - 1, element.row].valueElement))
                {
                    return false;
                }
                else if ((element.col < 3) && (element.valueElement + 1 == boardController.boardElements[element.col + 1, element.row].valueElement))
                {
                    return false;
                }
                else if ((element.row > 0) && (element.valueElement + 1 == boardController.boardElements[element.col, element.row - 1].valueElement))
                {
                    return false;
                }
                else if ((element.row < 3) && (element.valueElement + 1 == boardController.boardElements[element.col, element.row + 1].valueElement))
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Callers must ensure the chain is non-empty; on an empty list index -1 throws.
    /// </summary>
    public Element GetLastMatchedElement()
    {
        return matchedElements[matchedElements.Count - 1];
    }

    //Helper methods
    public static void UpdateTextMesh(tk2dTextMesh textMesh, string text)
    {
        textMesh.text = text;
        textMesh.maxChars = text.Length;
        textMesh.Commit();
    }

    /// <summary>
    /// Stores the current board's values under "best_&lt;col&gt;_&lt;row&gt;", with 0 for an empty
    /// cell, as the snapshot of the best game. It also calls StartMove on each tile.
    /// </summary>
    public void SaveBestScore()
    {
        for (int i = 0; i < BoardController.ROW_BOARD; i++)
        {
            for (int j = 0; j < BoardController.COL_BOARD; j++)
            {
                if (boardController.boardElements[j, i] != null)
                {
                    boardController.boardElements[j, i].StartMove();
                    PlayerPrefs.SetInt("best_" + j + "_" + i, boardController.boardElements[j, i].valueElement);
                }
                else
                {
                    PlayerPrefs.SetInt("best_" + j + "_" + i, 0);
                }
            }
        }
    }

    /// <summary>
    /// Updates both best-score labels and calls Init on every cell of boardBest, which must be at
    /// least board-sized.
    /// </summary>
    public void RefreshBestScore()
    {
        UpdateTextMesh(overBest, best.ToString());
        UpdateTextMesh(bestBestScore, best.ToString());
        for (int i = 0; i < BoardController.ROW_BOARD; i++)
        {
            for (int j = 0; j < BoardController.COL_BOARD; j++)
            {
                boardBest.boardElements[j, i].Init();
            }
        }
    }

    /// <summary>
    /// Closes the analytics session opened in Start.
    /// </summary>
    void OnApplicationQuit()
    {
        ga.analytics.TrackEvent("function_called", "application_quit");
        ga.analytics.TrackSession(false);
    }

}
