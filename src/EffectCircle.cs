/*
 * Plays a one-shot ring that grows and fades. StartEffect resets the scale and alpha and starts
 * it, and Update grows it each frame and restores the starting scale and opacity once it is fully
 * transparent.
 */
using UnityEngine;

public class EffectCircle : MonoBehaviour {
	private bool isStart;
	private float alpha = 1;
	public tk2dSprite sprite;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(this.isStart){
			if(this.sprite.color.a > 0){
				this.sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b,this.alpha);
				this.transform.localScale += new Vector3(0.05f,0.05f,0.05f);
				// Alpha falls by 0.03 per frame, so the fade lasts about 35 frames. The colour
				// applied is always one step behind this value.
				this.alpha = this.alpha - 0.03f;
			}
			else{
				this.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
				this.isStart = false;
				this.alpha = 1;
				this.sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b,1);
			}
		}
	}
	
	public void StartEffect(){
		if(!this.isStart){
			this.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
			this.alpha = 1;
			this.sprite.color = new Color( this.sprite.color.r, this.sprite.color.g, this.sprite.color.b, this.alpha);
			this.isStart = true;
		}
	}
	
	public void UpdateSprite(Color color){
		this.sprite.color = new Color(color.r, color.g, color.b,this.alpha);
	}
}
