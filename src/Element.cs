/*
 * One numbered dot, driven by the shared game controller's state. A touch in the Control state
 * starts a new match list with this dot, and a flag set during Destroy shrinks the dot away frame
 * by frame. Queued target positions are animated with iTween while the controller counts the dots
 * that must move and have moved. The dot also draws a line to another point and colours its
 * sprite, line and ring by value.
 */
using UnityEngine;
using System.Collections;

public class Element : MonoBehaviour {
	public GameController gameController;
	public int valueElement;
	public int col;
	public int row;
	public tk2dSprite sprite;
	public tk2dTextMesh textMesh;
	public Color[] colors;
	public tk2dUIItem uiItem;
	private bool isDestroy;
	public Vector3 targetPosition;
	public bool isMove  = false;
	public EffectCircle effect;
	public LineRenderer line;
		// Use this for initialization
	void Start () {
		this.uiItem.OnDown += this.TouchDownListener;
		this.line.SetVertexCount(2);
		this.line.SetPosition(0,this.transform.position + new Vector3 (0, 0, 0.1f));
		this.line.SetPosition(1,this.transform.position + new Vector3 (0, 0, 0.1f));
	}
	
	// Update is called once per frame
	void Update () {
		if(this.gameController.state == GameController.State.Destroy && this.isDestroy){
			Debug.Log("Element col:" + this.col + "row:" + this.row + " destroying");
			// Shrinks by 0.1 per frame. Once x is no longer positive, the controller's destroyed
			// count goes up and the object is removed.
			if(this.transform.localScale.x > 0){
				this.transform.localScale -= new Vector3(0.1f,0.1f,0.1f);
			}
			else{
				gameController.countDestroyedElement ++;
				GameObject.Destroy(this.gameObject);
			}
		}
	}
	
	public void UpdateSprite(){
		// Values past the end of the colour array reuse its last colour, so value 5 with four
		// colours shows the fourth.
		if (this.valueElement <= this.colors.Length) {
			this.sprite.color = this.colors [this.valueElement-1];
		}
		else if(this.valueElement > this.colors.Length){
			this.sprite.color = this.colors [this.colors.Length-1];
		}
		this.line.SetColors(this.sprite.color,this.sprite.color);
		this.effect.UpdateSprite(this.sprite.color);
		GameController.UpdateTextMesh (this.textMesh, this.valueElement.ToString());
	}
	
	public void TouchDownListener(){
		if(this.gameController.state == GameController.State.Control){
			gameController.matchedElements.Clear();
			this.gameController.matchedElements.Add(this);
			this.StartEffect();
			this.gameController.PlaySoundDot();
		}
	}
	
	public void Grown(){
		this.valueElement ++;
		this.UpdateSprite ();
	}
	
	public void DestroyElement(){
			if (gameController.state == GameController.State.Destroy) {
				Debug.Log ("Element col:" + this.col + "row:" + this.row + " start destroy");
					this.isDestroy = true;
			}
	}
	public void AddPositionMove(Vector3 vt){
		this.targetPosition = vt;
		// Only the first call per move raises the controller's must-move count; repeated calls
		// just replace the target.
		if(this.isMove == false){
			this.isMove = true;
			gameController.countMustMoveElement ++;
		}
	}
	
	public void StartMove(){
		if(this.isMove == true){
			this.MoveElement();
		}
	}
	
	private void MoveElement(){
		Hashtable hash = new Hashtable ();
		hash.Add ("position", this.targetPosition);
		hash.Add ("movetopath", false);
		hash.Add ("speed", 1000f);
		hash.Add ("easetype", iTween.EaseType.easeOutBack);
		hash.Add ("oncompletetarget", this.gameObject);
		// iTween calls MoveComplete on this object when the tween ends, which clears the move flag
		// and raises the controller's moved count.
		hash.Add ("oncomplete", "MoveComplete");
		iTween.MoveTo (this.gameObject, hash);
	}
	
	public void MoveComplete(){
		Debug.Log ("Element col:" + this.col + "row:" + this.row + " start move");
		this.isMove = false;
		this.gameController.countMovedElement ++;
	}
	
	public void StartEffect(){
		this.effect.StartEffect ();
	}
	public void ConnectLineTo(Vector3 vt){
		this.line.gameObject.SetActive (true);
		this.line.SetPosition (0, this.transform.position + new Vector3 (0, 0, 0.1f));
		this.line.SetPosition (1, new Vector3(vt.x, vt.y, 0.1f));
	}
	
	public void DisconnectLine(){
		this.line.SetPosition(0,this.transform.position + new Vector3 (0, 0, 0.1f));
		this.line.SetPosition(1,this.transform.position + new Vector3 (0, 0, 0.1f));
		this.line.gameObject.SetActive (false);
	}
}
