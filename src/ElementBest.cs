/*
 * Shows one saved best-board cell. Init reads this column and row's value from PlayerPrefs and, if
 * it is present and nonzero, colours the sprite from the Element prefab's palette and sets the
 * text.
 */
using UnityEngine;

public class ElementBest : MonoBehaviour {
	public Element elementPrefab;
	public tk2dSprite sprite;
	public tk2dTextMesh textMesh;
	public int col;
	public int row;
	public int valueElement;
	
	// Use this for initialization
	void Start () {
		this.Init ();
	}
	
	public void Init(){
		// Keys look like best_2_3 for column 2, row 3.
		if (PlayerPrefs.HasKey ("best_" + col + "_" + row) && PlayerPrefs.GetInt ("best_" + col + "_" + row) != 0) {
			this.valueElement = PlayerPrefs.GetInt ("best_" + col + "_" + row);
			this.UpdateSprite();
		}
	}
	
	public void UpdateSprite(){
		if (this.valueElement <= this.elementPrefab.colors.Length) {
			this.sprite.color = this.elementPrefab.colors [this.valueElement-1];
		}
		else if(this.valueElement > this.elementPrefab.colors.Length){
			this.sprite.color = this.elementPrefab.colors [this.elementPrefab.colors.Length-1];
		}
		GameController.UpdateTextMesh (this.textMesh, this.valueElement.ToString());
	}

	// Update is called once per frame
	void Update () {
		
	}
}
