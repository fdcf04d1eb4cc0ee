/*
 * Builds and tracks the 4 by 4 grid of numbered dots. InitBoard destroys any old dots, lays out
 * new ones from the bottom-left and records each cell's position, then returns the game controller
 * to the Control state. Each new dot's value is chosen to balance the ones and twos already
 * placed.
 */
using UnityEngine;

public class BoardController : MonoBehaviour {
	public const int WIDTH_SCREEN = 640;
	public const int HEIGHT_SCREEN = 960;
	public const int COL_BOARD = 4;
	public const int ROW_BOARD = 4;
	public const int DISTANCE_CELL = 140;
	public Vector3 offSetOriginBoard;
	public GameObject prefabElement;
	public Element[,] boardElements = new Element[COL_BOARD,ROW_BOARD];
	public Vector3[,] boardCellPos = new Vector3[COL_BOARD,ROW_BOARD];
	public GameController gameController;

	void Start () {
	}

	public void InitBoard(){
		foreach(Element el in this.boardElements){
			if(el != null){
				GameObject.Destroy(el.gameObject);
			}
		}
		this.boardElements = new Element[COL_BOARD,ROW_BOARD];
		// The grid is centred: -210 is 1.5 cells of 140 left of and below the origin offset, so
		// the columns sit at -210, -70, 70 and 210.
		Vector3 startCreatePos = new Vector3 (-210, -210, 0);
		startCreatePos += offSetOriginBoard;
		for (int row=0; row < ROW_BOARD; row++) {
			for(int col = 0; col < COL_BOARD; col ++){
				//Create a new element at this position.
				this.CreateElement(startCreatePos + new Vector3 (0,0,-0.1f),col,row);
				this.boardCellPos[col,row] = startCreatePos + new Vector3 (0,0,-0.1f);
				//Shift drawing location to the right for next object.
				startCreatePos += new Vector3(DISTANCE_CELL,0,0);
			}
			//Shift drawing location up for next row.
			startCreatePos += new Vector3(-560,DISTANCE_CELL,0);
		}
		gameController.state = GameController.State.Control;
	}

	//Create and position tile in scene.
	public void CreateElement(Vector3 position, int col, int row){
		GameObject obj = (GameObject)Instantiate (prefabElement, position, prefabElement.transform.rotation);
		Element el = obj.GetComponent<Element> ();
		el.gameController = this.gameController;
		int newValue = 0;
		int countFirst = 0;
		int countSecond = 0;
		foreach(Element element in this.boardElements){
			if(element != null){
				if(element.valueElement == 1){
					countFirst ++;
				}
				if(element.valueElement == 2){
					countSecond ++;
				}
			}
		}
		// Example: with three ones and two twos placed, the new dot gets 2. On a tie,
		// Random.Range(1,3) yields 1 or 2 because its upper bound is exclusive.
		if(countFirst > countSecond){
			newValue = 2;
		}
		else if(countSecond > countFirst){
			newValue = 1;
		}
		else{
			newValue = UnityEngine.Random.Range(1,3);
		}
		el.valueElement = newValue;
		el.col = col;
		el.row = row;
		boardElements[col,row] = el;
		el.UpdateSprite ();
	}
		// Update is called once per frame
		void Update () {
		
	}
}
