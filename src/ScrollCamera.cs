/*
 * Pages the main camera by 700 units on a horizontal swipe while the game is in the state
 * configured on this instance, and keeps one page icon lit. During the tween, the shared state is
 * set to MovingCamera, which blocks both swipes and menu buttons. iTween then calls MoveComplete,
 * which restores the configured state.
 */
using UnityEngine;
using System.Collections;

public class ScrollCamera : MonoBehaviour {

    public GameController gameController;
    private Vector3 touchDownPosition;
    private bool isTouchDown;
    public int curPage = 1;
    public int maxPage = 4;
    public GameObject[] iconPage;
    public GameController.State state;
    public AudioClip swipeSound;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // GameController holds two instances, one for the menu and one for the tutorial; each
        // reacts only when the shared state equals its own state field.
        if (gameController.state == state)
        {
            if (Input.GetMouseButtonDown(0))
            {
                touchDownPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                isTouchDown = true;
            }
            if (isTouchDown)
            {
                Vector3 curPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                // A drag more than 50 world units to the left advances a page and moves the camera
                // +700. Clearing isTouchDown means one drag moves at most one page.
                if (curPos.x < touchDownPosition.x - 50 && curPage < maxPage)
                {
                    tk2dUIAudioManager.Instance.Play(swipeSound);
                    isTouchDown = false;
                    gameController.state = GameController.State.MovingCamera;
                    Hashtable hash1 = new Hashtable();
                    hash1.Add("position", Camera.main.transform.position + new Vector3(700, 0, 0));
                    hash1.Add("easetype", iTween.EaseType.easeOutBack);
                    hash1.Add("time", 0.4f);
                    hash1.Add("oncompletetarget", gameObject);
                    hash1.Add("oncomplete", "MoveComplete");
                    iTween.MoveTo(Camera.main.gameObject, hash1);
                    curPage++;
                    UpdatePage(curPage);
                }
                if (curPos.x > touchDownPosition.x + 50 && curPage > 1)
                {
                    tk2dUIAudioManager.Instance.Play(swipeSound);
                    isTouchDown = false;
                    gameController.state = GameController.State.MovingCamera;
                    Hashtable hash1 = new Hashtable();
                    hash1.Add("position", Camera.main.transform.position + new Vector3(-700, 0, 0));
                    hash1.Add("easetype", iTween.EaseType.easeOutBack);
                    hash1.Add("time", 0.4f);
                    hash1.Add("oncompletetarget", gameObject);
                    hash1.Add("oncomplete", "MoveComplete");
                    iTween.MoveTo(Camera.main.gameObject, hash1);
                    curPage--;
                    UpdatePage(curPage);
                }
            }
            if (Input.GetMouseButtonUp(0))
            {
                isTouchDown = false;
            }
        }
	}

    public void MoveComplete()
    {
        gameController.state = state;
    }

    /// <summary>
    /// curPage is 1-based, so iconPage needs at least curPage entries. All icons are hidden before
    /// the current one is shown.
    /// </summary>
    public void UpdatePage(int curPage)
    {
        this.curPage = curPage;
        foreach (GameObject obj in iconPage)
        {
            obj.SetActive(false);
        }
        iconPage[curPage - 1].SetActive(true);
    }
}
