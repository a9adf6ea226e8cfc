/*
 * Represents one cell of the square grid owned by GenerationHandler, with occupancy flags, a mass
 * counter and the object placed on it. After the handler and row/column are set,
 * InitializationPointArray collects the in-bounds neighbours and turns edge cells into busy
 * borders. SpawnObject takes a pooled object, places it at the cell and removes the cell from the
 * handler's free-index list; for blocks and bonuses it also claims every neighbour.
 * DestroyInPointElement undoes those claims. CheckLifeTimeObject counts down the tick lifetime
 * given by SetLifeTime.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GenerationPoint {

	public bool isBusy;
	public bool isSnakeStay;
	public bool isBorder;
	public bool isTailStay;
	public bool isBonus;

	public IndexPoint indexPoint = new IndexPoint();
	/// <summary>
	/// Grows by one per IncreaseMass while the cell is free, up to the handler's maxMassPoint, and
	/// loses a per-type cost when an object spawns here.
	/// </summary>
	public int massCount;

	private List<IndexPoint> indexPointListTemp = new List<IndexPoint> ();

	public GenerationHandler generationHandler;

	public IndexPoint[] indexPointList;

	[HideInInspector]
	public GameObject spawnedGameObject;
	/// <summary>
	/// Key this cell is stored under in the handler's freGenerationPointIndex list.
	/// </summary>
	public int indexInGlobalArray;

	private int lifeTimeSpawnedGO;
	private int lifeDeacreseScaleElement;
	/// <summary>
	/// Starts at -1 and rises once per added neighbour, so it ends as the last valid index of
	/// indexPointList (eight neighbours give 7); AddMassForNeighboring uses it as an inclusive
	/// bound.
	/// </summary>
	public int countIndexPointListItem = -1;

	[System.Serializable]
	public class IndexPoint {
		public int row;
		public int column;
	}

	public void SetGenerationHandler(GenerationHandler gh){
		generationHandler = gh;
	}

	public void SetRowAndColumn(int row, int column){
		indexPoint.row = row;
		indexPoint.column = column;
	}

	public void InitializationPointArray(){
		// Largest valid row or column index; a size of 20 gives 19.
		int _borderMap = generationHandler.SizeArrayValue - 1;

		// Adds the left column first, then the right column, then straight below and above. A
		// corner cell (0,0) gets only (0,1), (1,1) and (1,0).
		if (indexPoint.column - 1 >= 0) {
			AddPointToList(indexPoint.row, indexPoint.column - 1);

			if(indexPoint.row - 1 >= 0) {
				AddPointToList(indexPoint.row - 1, indexPoint.column - 1);
			}
			if(indexPoint.row + 1 <= _borderMap) {
				AddPointToList(indexPoint.row + 1, indexPoint.column - 1);
			}
		}

		if (indexPoint.column + 1 <= _borderMap) {
			AddPointToList(indexPoint.row, indexPoint.column + 1);

			if(indexPoint.row - 1 >= 0) {
				AddPointToList(indexPoint.row - 1, indexPoint.column + 1);
			}
			if(indexPoint.row + 1 <= _borderMap) {
				AddPointToList(indexPoint.row + 1, indexPoint.column + 1);
			}
		}

		if (indexPoint.row - 1 >= 0) {
			AddPointToList(indexPoint.row - 1, indexPoint.column);
		}

		if (indexPoint.row + 1 <= _borderMap) {
			AddPointToList(indexPoint.row + 1, indexPoint.column);
		}

		indexPointList = indexPointListTemp.ToArray ();

		// Reads SizeArrayValue, so the handler must be set before this method runs.
		CheckTopAndBodPoint ();
	}

	void AddPointToList(int row, int column){
		IndexPoint _tempIndexPoint = new IndexPoint ();
		_tempIndexPoint.row = row;
		_tempIndexPoint.column = column;
		indexPointListTemp.Add (_tempIndexPoint);

		countIndexPointListItem++;
	}

	public void AddMassForNeighboring(){
		// Raises each neighbour and then the cell itself; IncreaseMass skips any cell that is busy
		// or already at the cap.
		for(int i = 0; i <= countIndexPointListItem; i++) {
			generationHandler.pointArray[indexPointList[i].row, indexPointList[i].column].IncreaseMass();
		}

		this.IncreaseMass ();
	}

	public void IncreaseMass(){
		// With maxMassPoint 5, a count of 4 becomes 5 and a count of 5 stays 5.
		if (!isBusy && generationHandler.elementAttribute.maxMassPoint > massCount) {
			massCount += 1;
		}
	}

	public void SpawnObject(Element.TypeAObject typeObject, Bonus bonus = null){
		generationHandler.freGenerationPointIndex.Remove (indexInGlobalArray);
		if (spawnedGameObject != null) {
			Debug.Log ("blya");
		}

		// Subtracts the type's cost from the accumulated mass; the result is not clamped.
		massCount -= generationHandler.GetMasCountOfTypeObject (typeObject);
		isBusy = true;

		spawnedGameObject = PoolHandler.GetSingltone.GetObjectForType (typeObject);
		spawnedGameObject.transform.parent = generationHandler.transformMap;
		// Grid column becomes local x and row becomes local y, slightly offset in z.
		spawnedGameObject.transform.localPosition = new Vector3 (indexPoint.column, indexPoint.row, 0.01f);

		if (spawnedGameObject.GetComponent<Element> () != null) {
			spawnedGameObject.GetComponent<Element> ().parentPoint = this;
		} else {
			Debug.Log ("Чот не так, на объекте должен быть компонент Element");
		}

		// Blocks and bonuses occupy the whole 3x3 area, so every neighbour is marked busy, flagged
		// and dropped from the free list.
		if (typeObject == Element.TypeAObject.Block) {
			for (int i = 0; i <= indexPointList.Length - 1; i++) {
				generationHandler.freGenerationPointIndex.Remove(generationHandler.pointArray [indexPointList [i].row, indexPointList [i].column].indexInGlobalArray);
				generationHandler.pointArray [indexPointList [i].row, indexPointList [i].column].isBusy = true;
				generationHandler.pointArray [indexPointList [i].row, indexPointList [i].column].isBorder = true;
			}
		}
		else if (typeObject == Element.TypeAObject.Bonus) {
			for (int i = 0; i <= indexPointList.Length - 1; i++) {
				generationHandler.freGenerationPointIndex.Remove(generationHandler.pointArray [indexPointList [i].row, indexPointList [i].column].indexInGlobalArray);
				generationHandler.pointArray [indexPointList [i].row, indexPointList [i].column].isBusy = true;
				generationHandler.pointArray [indexPointList [i].row, indexPointList [i].column].isBonus = true;
			}

			// For a Bonus spawn, the bonus argument must be non-null because its image is read
			// here.
			spawnedGameObject.GetComponent<SpriteRenderer>().sprite = bonus.image;

			spawnedGameObject.GetComponent<Element>().currentBonus = bonus;
		}

		spawnedGameObject.GetComponent<Element> ().gPIndex = indexInGlobalArray;

		SetActiveSpawnedObject ();
	}

	/// <summary>
	/// Reverses the neighbour claims from SpawnObject by reading the element's type, so it must run
	/// while spawnedGameObject is still set.
	/// </summary>
	void DestroyChildrenElement(){
		isBusy = false;
		lifeTimeSpawnedGO = 0;

		if (spawnedGameObject.GetComponent<Element> ().typeObject == Element.TypeAObject.Block) {
			for (int i = 0; i <= indexPointList.Length - 1; i++) {
				generationHandler.freGenerationPointIndex.Add(generationHandler.pointArray [indexPointList [i].row, indexPointList [i].column].indexInGlobalArray);
				generationHandler.pointArray [indexPointList [i].row, indexPointList [i].column].isBusy = false;
				generationHandler.pointArray [indexPointList [i].row, indexPointList [i].column].isBorder = false;
			}
		}
		else if (spawnedGameObject.GetComponent<Element> ().typeObject == Element.TypeAObject.Bonus) {
			for (int i = 0; i <= indexPointList.Length - 1; i++) {
				generationHandler.freGenerationPointIndex.Add(generationHandler.pointArray [indexPointList [i].row, indexPointList [i].column].indexInGlobalArray);
				generationHandler.pointArray [indexPointList [i].row, indexPointList [i].column].isBusy = false;
				generationHandler.pointArray [indexPointList [i].row, indexPointList [i].column].isBonus = false;
			}
		}
	}

	public void CheckLifeTimeObject(){
		// One call per tick; a lifetime of zero means no countdown. With SetLifeTime(10), the
		// object shrinks when the value is 4 and is destroyed on the tenth call, when the value is
		// 1.
		if (lifeTimeSpawnedGO > 0) {
			if(lifeTimeSpawnedGO == lifeDeacreseScaleElement) { //проверка на схрижение до минимального размера
				spawnedGameObject.GetComponent<Element>().DecreaseScale(lifeTimeSpawnedGO);
			}

			if(lifeTimeSpawnedGO == 1) {
				DestroyInPointElement();
			}
			else {
				lifeTimeSpawnedGO -= 1;
			}
		}
	}

	public void SetLifeTime(int tickCount){
		lifeTimeSpawnedGO = tickCount;
		// The shrink point is 40% of the lifetime, truncated: 10 gives 4, while 2 gives 0, which
		// never matches a positive lifetime, so no shrink happens.
		lifeDeacreseScaleElement = (int)(lifeTimeSpawnedGO * 0.4f);
	}

	void CheckTopAndBodPoint(){
		// Outer-ring cells (row or column 0 or size-1) become permanent busy borders.
		if (indexPoint.row == 0 || indexPoint.row == generationHandler.SizeArrayValue - 1
		    || indexPoint.column == 0 || indexPoint.column == generationHandler.SizeArrayValue - 1) {
			isBusy = true;
			isBorder = true;
		}
	}

	public void DestroyInPointElement(bool isColision = false, float speedHero = 0){
		// An empty cell returns at once, so repeated calls do nothing.
		if (spawnedGameObject == null) {
			return;
		}
		DestroyChildrenElement ();

		spawnedGameObject.GetComponent<Element> ().StartDestroyElement (isColision, speedHero);
		spawnedGameObject = null;
		// The cell rejoins the free list only after its neighbours were released and the element's
		// destruction has started.
		generationHandler.freGenerationPointIndex.Add (indexInGlobalArray);
	}

	public int GetCurrentLifeTime{
		get{
			return lifeTimeSpawnedGO;
		}
	}

	public void SetActiveSpawnedObject(){
		if (spawnedGameObject != null) {
			spawnedGameObject.SetActive (true);
		}
	}
	
}//End Class
