/*
 * Fades a full-screen sprite to white and back to run a screen transition. StartEffect stores two
 * callbacks and puts the game into Effect. Update raises alpha by 0.05 per frame and calls the
 * middle callback once alpha reaches 1. It then lowers alpha and calls the end callback at 0,
 * which is where the callers set the next state.
 */
using UnityEngine;
public class WhiteEffect : MonoBehaviour
{
    private bool isStart;
    private bool isUp = true;
    private float alpha;
    public tk2dSlicedSprite sprite;
    private MiddleDelegate midD;
    private EndDelegate endD;
    public GameController gameController;
    // Use this for initialization
    void Start()
    {
        alpha = 0;
        UpdateSprite();
    }

    // Update is called once per frame
    void Update()
    {
        if (isStart)
        {
            if (isUp)
            {
                if (alpha < 1)
                {
                    // At 0.05 per frame, each half of the fade takes about 20 frames.
                    alpha += 0.05f;
                    UpdateSprite();
                }
                else
                {
                    midD();
                    isUp = false;
                }
            }
            else
            {
                if (alpha > 0)
                {
                    alpha -= 0.05f;
                    UpdateSprite();
                }
                else
                {
                    endD();
                    isUp = true;
                    isStart = false;
                }
            }
        }
    }

    public void StartEffect(MiddleDelegate midD, EndDelegate endD)
    {
        // A second request while a fade runs is dropped, so the callbacks cannot be replaced
        // mid-fade.
        if(gameController.state != GameController.State.Effect){
            gameController.state = GameController.State.Effect;
            Debug.Log("StartEffect");
            this.midD = midD;
            this.endD = endD;
            isStart = true;
            isUp = true;
            alpha = 0;
            UpdateSprite();
        }
    }

    public delegate void MiddleDelegate();
    public delegate void EndDelegate();
    private void UpdateSprite()
    {
        sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, alpha);
    }
}
