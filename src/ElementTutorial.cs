/*
 * Runs the tutorial's single connect gesture between two fixed dots. Pressing the first dot in the
 * Tutorial state plays its ring and starts a drag, and Update polls the mouse every frame.
 * Dragging within 10 world units of the second dot plays its ring and draws the line. Releasing
 * early cancels the drag so it can be retried, but a finished connection stays done.
 */
using UnityEngine;

public class ElementTutorial : MonoBehaviour {
	public GameController gameController;
	public tk2dSprite sprite1;
	public tk2dSprite sprite2;
	public EffectCircle effect1;
	public EffectCircle effect2;
	private bool isStartConnect;
	private bool isDoneConnect;
	
	public LineRenderer line;

	public tk2dUIItem dot1UIItem;
	// Use this for initialization
	void Start () {
		this.dot1UIItem.OnDown += this.TouchDownListener;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButton(0)){
			this.MoveListener();
		}
		if(Input.GetMouseButtonUp(0)){
			this.UpListener();
		}
	}
	
	public void TouchDownListener(){
		if(gameController.state == GameController.State.Tutorial){
			this.StartEffect(effect1);
			this.isStartConnect = true;
		}
	}

	public void MoveListener(){
		if(gameController.state == GameController.State.Tutorial){
			if(this.isStartConnect && this.isDoneConnect == false){
				Vector3 moveTo = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				// Z is flattened to 0 so the distance check uses only the screen plane.
				moveTo = new Vector3 (moveTo.x, moveTo.y, 0);
				if(Vector3.Distance(moveTo,sprite2.transform.position) <= 10){
					this.StartEffect(effect2);
					this.isStartConnect = true;
					this.isDoneConnect = true;
					this.ConnectLineTo(sprite2.transform.position);
				}
			}
		}
	}

	public void UpListener(){
		if(gameController.state == GameController.State.Tutorial){
			// After a completed connection this leaves the start flag set, so the tutorial stays
			// finished.
			if(this.isStartConnect && this.isDoneConnect == false){
				this.isStartConnect = false;
			}
		}
	}
	
	public void StartEffect(EffectCircle effect){
		effect.StartEffect();
	}

	public void ConnectLineTo(Vector3 vt){
		this.line.gameObject.SetActive (true);
		this.line.SetPosition (0, this.sprite1.transform.position + new Vector3 (0, 0, 0.1f));
		this.line.SetPosition (1, new Vector3(vt.x, vt.y, 0.1f));
	}
	
	public void DisconnectLine(){
		this.line.SetPosition(0,this.sprite1.transform.position + new Vector3 (0, 0, 0.1f));
		this.line.SetPosition(1,this.sprite1.transform.position + new Vector3 (0, 0, 0.1f));
		this.line.gameObject.SetActive (false);
	}
}
