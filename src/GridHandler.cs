/*
 * Makes a grid shader material follow the camera and scale with camera zoom. Init reads the mesh
 * bounds and scale. Each frame, the camera position is mapped to 0..1 UV offsets across those
 * bounds, the view size is recomputed, and a tinted grid color fades back toward the starting
 * color.
 */
using UnityEngine;

public class GridHandler : MonoBehaviour {
	private Material gridMat;
	public Material snakeTailMat;
	private Transform cameraTr;
	private Camera cm;
	Vector3 min;
	Vector3 max;
	Vector2 uv;
	Vector2 gV;
	public float offsetBaseSize;
	public float sizeCircle;
	private float sizeGrid;

	public float cofCamera;

	public float borderSize;
	public float _sizeView;

	public static GridHandler Inst;

	public float SizeView{
		get{return _sizeView;} 
		// Values below borderSize are raised to it before being written to "_S".
		set{ _sizeView = value; if(_sizeView<borderSize){_sizeView = borderSize;} gridMat.SetFloat("_S",_sizeView);}
	}

	Color baseColor;
	Color targetColor;
	Color tempColor;
	public float speed = 0.03f;


	float getSizeCircle{
		get{
			// Uses the x scale squared, so scale 2 with sizeCircle 3 gives 12.
			return sizeGrid*sizeGrid*sizeCircle;
		}
	}

	void Awake(){
		Inst = this;
	}

	// Use this for initialization
	void Start () {
		cameraTr = CameraController.GetSinglton.transform;
		cm = CameraController.GetSinglton.mainCamera;
		Init();
		baseColor = gridMat.GetColor("_GridColour");
	}
	//init min max
	public void Init(){
		gridMat = gameObject.GetComponent<MeshRenderer>().material;
		min = gameObject.GetComponent<MeshRenderer>().bounds.min;
		max = gameObject.GetComponent<MeshRenderer>().bounds.max;
		gV = (max- min);

		sizeGrid = gameObject.transform.localScale.x;
		SizeView = getSizeCircle;

	}
	// Update is called once per frame
	void Update () {
		UpdateUVPosition();
		UpdateSizeView();
		CheckColor();
	}

	private void UpdateUVPosition(){
		// The camera at min.x gives 0 and at max.x gives 1.
		uv.x = 1 - (max.x - cameraTr.position.x)/ gV.x;
		uv.y = 1 - (max.y - cameraTr.position.y)/ gV.y;
		SetUVPositio(uv.x,uv.y);
	}

	//update position grid when change position body snake 
	private void SetUVPositio(float u, float v){
		gridMat.SetFloat("_U", u);
		gridMat.SetFloat("_V", v);
	}

	/// <summary>
	/// update size grid when change size camera!!
	/// </summary>
	private void UpdateSizeView(){
       // The clamp to 2..100 runs before the setter's borderSize floor.
       SizeView = Mathf.Clamp(getSizeCircle  + cofCamera*CameraController.GetSinglton.getCurrentAddSize*getSizeCircle,2,100);
    }

	public void SetColor(){
		gridMat.SetColor("_GridColour",snakeTailMat.color);
	}

	private void CheckColor(){
		if(gridMat.GetColor("_GridColour") != baseColor){
			// Each channel moves at most speed per frame, so a full swing at 0.03 takes 34 frames.
			gridMat.SetColor("_GridColour",Vector4.MoveTowards(gridMat.GetColor("_GridColour"),baseColor,speed));
		}
	}

}
