using UnityEngine;

public class BoardBest : MonoBehaviour {
	public GameObject prefabElement;
	public Vector3 offSetOriginBoard;
	public ElementBest[,] boardElements = new ElementBest[BoardController.COL_BOARD, BoardController.ROW_BOARD];
	
	void Start () {
		this.InitBoard ();
	}

	/// <summary>
	/// Builds a 4×4 grid spaced 140 apart, starting at (-210,-210) plus the offset, so col 3, row 3
	/// lands at (210,210). After each row x steps back by 560 (4×140).
	/// </summary>
	public void InitBoard(){
		Vector3 startCreatePos = new Vector3 (-210, -210, 0);
		startCreatePos += offSetOriginBoard;
		for (int row=0; row < BoardController.ROW_BOARD; row++) {
			for(int col = 0; col < BoardController.COL_BOARD; col ++){
				//Create a new element at this position.
				this.CreateElement(startCreatePos + new Vector3 (0,0,-0.1f),col,row);
				//Shift drawing location to the right for next object.
				startCreatePos += new Vector3(BoardController.DISTANCE_CELL,0,0);
			}
			//Shift drawing location up for next row.
			startCreatePos += new Vector3(-560,BoardController.DISTANCE_CELL,0);
		}
	}
	
	    //Create and position tile in scene.
	public void CreateElement(Vector3 position, int col, int row){
		GameObject obj = (GameObject)Instantiate (prefabElement, position, prefabElement.transform.rotation);
		ElementBest el = obj.GetComponent<ElementBest> ();
		el.col = col;
		el.row = row;
		// Indexed [col,row], the same way as BoardController.
		boardElements[col,row] = el;
		el.Init ();
	}
	// Update is called once per frame
	void Update () {
		
	}
}
