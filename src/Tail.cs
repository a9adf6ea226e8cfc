/*
 * Moves one tail segment after the object in master. UpdateTarget records where the segment
 * stands, aims it at master's last position, and moves the cell this segment reports to
 * GenerationHandler as occupied. isStayOnPoint ensures a cell is freed only after this segment has
 * claimed one. The two LineRenderer points draw the link between segments.
 */
using UnityEngine;

public class Tail : MonoBehaviour, ITailPropherty {

	public MoveSnake hero;

	public GameObject master { get; set; }
	public Vector3 lastPosition { get; set; }
	public bool isActive { get; set; }
	public bool isMove { get; set; }
	public Vector3 targetVector { get; set; }

	// клетка, которую сегмент занимает в GenerationHandler
	private bool isStayOnPoint;
	private Vector3 stayPosition;

	public void UpdateTarget() {
		lastPosition = this.transform.position;
		// master must carry an ITailPropherty component; otherwise GetComponent gives null and
		// this throws.
		targetVector = master.GetComponent<ITailPropherty> ().lastPosition;
		SetStayOnPoint (false);
		stayPosition = lastPosition;
		SetStayOnPoint (true);
		// как голова в MoveSnake.UpdateTarget: шаг в этом же кадре, чтобы хвост не отставал
		MoveToTarget (hero.speedMove * Time.deltaTime);
	}

	public void MoveToTarget(float speed) {
		// MoveTowards stops at the target and never overshoots it.
		this.transform.position = Vector3.MoveTowards (this.transform.position, targetVector, speed);
	}

	void SetStayOnPoint(bool isStay) {
		// A release with nothing claimed is skipped, so calling DestroyTail twice frees the cell
		// only once.
		if (isStayOnPoint || isStay) {
			GenerationHandler.Inst.SetSnakeStayOnPoint (isStay, stayPosition);
		}
		isStayOnPoint = isStay;
	}

	public void DestroyTail() {
		SetStayOnPoint (false);
		isActive = false;
		isMove = false;
	}

	public void UpdateLineRenderBase(Vector3 position) {
		gameObject.GetComponent<LineRenderer> ().SetPosition (0, position);
	}

	public void UpdateLineRenderTarget(Vector3 position) {
		gameObject.GetComponent<LineRenderer> ().SetPosition (1, position);
	}
}
