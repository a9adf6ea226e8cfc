/*
 * Drives an orthographic camera's size: zoom steps, orientation changes and game events set a
 * target, cameraSizeValue, and Update eases the real orthographicSize toward it at speedZoom, or
 * at speedRevive while revive mode is on. Portret and Landscape also set baseZoom, the floor
 * DecreaseSizeCamera stops at, and they read mainCamera, so Awake must run before Start. The class
 * also keeps a Gaussian blur on the camera, switched off until asked, and zeroes a grid material's
 * thickness once the target gets large.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	public static CameraController GetSinglton;

	[HideInInspector]
	public Camera mainCamera;
 
	Vector3 tempPositionCamera;

	public float zoomStep;
	public float speedZoom;
	public float maxZoomValue;
	[HideInInspector]
	public float  zoomAdedValue;
	float baseZoom;
	CameraFilterPack_Blur_GaussianBlur BlurPostEffect;//компонент отвечающий за снятие блюра
	ScreenOrientationEvents screenOrientationEvent;

	public float portraitSizeCamera = 2.4f;
	public float landscapeSizeCamera = 3;
	float baseCameraValue;
	bool isRevive;
	float speedRevive;
	public Material gridMaterial;
	public float disableOfCameraSize = 10;

	public float cameraSizeValue
	{
		get; //получаем значение камеры
        private set; //запрещаем устанавливать
	}

	public float getCurrentAddSize
	{
		// Includes the user zoom and any size still mid-animation, measured from the orientation
		// base.
		get { return mainCamera.orthographicSize- baseCameraValue; }
	}

	void Awake()
    {
		GetSinglton = this;
		mainCamera = GetComponent<Camera>(); //опрелеляем саму камеру от обьекта
		SetPositionCamera(Vector3.zero); //задаем базовое значение камеры
		InitPostEffect (); //инициолизация полст обработчика
	}

	void Start()
    {
		screenOrientationEvent = ScreenOrientationEvents.GetSingltone; //находим скрипт отвечающий за событие ротации 
		InitOreintation();  //привязваем обаботчики
		CheckRotation(); //проверка текущую роль камеры

	}

	void Update()
    {
		// MoveTowards returns the target exactly once within one step, so this exact float
		// comparison ends the easing.
		if (cameraSizeValue != mainCamera.orthographicSize)
        {
			if (!isRevive)
				mainCamera.orthographicSize = Mathf.MoveTowards (mainCamera.orthographicSize, cameraSizeValue, speedZoom * Time.deltaTime);
			else 
				mainCamera.orthographicSize = Mathf.MoveTowards (mainCamera.orthographicSize, cameraSizeValue, speedRevive * Time.deltaTime);
        } 
		CheckActiveGrid ();
	}

	public void IncreaseSizeCamera() //увелл камеру помагаем zoom
    {
		// The check uses the size before the step, so with max 5, step 1 and size 4.5 the target
		// becomes 5.5.
		if(maxZoomValue>cameraSizeValue)
		{
			cameraSizeValue += zoomStep;
			zoomAdedValue += zoomStep;
		}
	}

	public void DecreaseSizeCamera()
	{
        // The 0.01 tolerance lets a step land on baseZoom despite rounding: base 3, step 0.5, size
        // 3.5 gives 3.0, allowed.
        if ((cameraSizeValue - zoomStep) >= baseZoom-0.01)
        {
            cameraSizeValue -= zoomStep;
            zoomAdedValue -= zoomStep;
        }
	}

	public void SetPositionCamera(Vector3 position)
    {
		tempPositionCamera = transform.position; //запихиваем значение камеры во временную переменную
		tempPositionCamera.x = position.x; //переопределяем локацию по х
		tempPositionCamera.y = position.y;// и по у
		transform.position = tempPositionCamera;//переопределяем значеня нашей камеры
	}

	void InitPostEffect()
    {
		// The blur ends up disabled with Size 2 whether it was added here or already present.
		if (gameObject.GetComponent < CameraFilterPack_Blur_GaussianBlur> ()== null)
        {
			BlurPostEffect = gameObject.AddComponent <CameraFilterPack_Blur_GaussianBlur>();
			BlurPostEffect.enabled = false;
		}
        else
        {
			BlurPostEffect = gameObject.GetComponent <CameraFilterPack_Blur_GaussianBlur>();
			BlurPostEffect.enabled = false;
		}

		BlurPostEffect.Size = 2;
	}

	public void SetActiveBluerPostEffect(bool isActive)
    {
		if (BlurPostEffect != null)
			BlurPostEffect.enabled = isActive;
	}

	void OnDisable()
	{
		ScreenOrientationEvents.LandscapeEvent -= Landscape; //убираем обработчик 
		ScreenOrientationEvents.PortretEvent -= Portret; //убираем обработчик
		// Restores the visible thickness so the shared material is not left at 0.
		gridMaterial.SetFloat("_GridThickness",0.02f);
	}

	void InitOreintation()
    {
		if(screenOrientationEvent!= null)
        {
			ScreenOrientationEvents.LandscapeEvent += Landscape; //привязваем обработчик 
			ScreenOrientationEvents.PortretEvent += Portret; //привязваем обработчик
		}
	}

	void CheckRotation()
    {
		if (ScreenOrientationEvents.isPortret)
			Portret();
		else if (ScreenOrientationEvents.isLandscape)
			Landscape();
		// Overwrites the base set by Portret or Landscape with the target, which includes
		// zoomAdedValue; StartLevelGame zeroes that first so both agree.
		baseZoom = cameraSizeValue;
	}
	public void Landscape()
    {
		baseCameraValue = landscapeSizeCamera;
		cameraSizeValue = landscapeSizeCamera + zoomAdedValue; //если landscape то задаем нужную камеру
		mainCamera.orthographicSize = cameraSizeValue;
		baseZoom = landscapeSizeCamera;
	}
	public void Portret()
    {

		// Taller screens get a larger size: 1920 by 1080 gives ratio about 1.78, adding about
		// 1.96, so 2.4 becomes about 4.36.
		float ratio =(float) mainCamera.pixelHeight / mainCamera.pixelWidth;

		baseCameraValue = portraitSizeCamera + ratio * 1.1f;
		cameraSizeValue = portraitSizeCamera + zoomAdedValue + ratio * 1.1f; //если не landscape то портерт задаем нужную камеру
		mainCamera.orthographicSize = cameraSizeValue;
		baseZoom = baseCameraValue;
	}

	public void SetReviveSpeedCamera()
	{
		isRevive = true;
		// Speed is 60% of the distance to baseZoom per second: size 8, base 3 gives 3 units per
		// second.
		speedRevive = (mainCamera.orthographicSize - baseZoom )*0.6f;
	}

	public void SetBaseSpeedCamera()
	{
		isRevive = false;
	}

	public void SetBaseTargetSize()
	{
		cameraSizeValue = baseZoom;
	}

	void CheckActiveGrid()
    {
		// Adds landscapeSizeCamera to the target, so with defaults 3 and 10 the grid turns off
		// once the target passes 7.
		if ((landscapeSizeCamera + cameraSizeValue) >disableOfCameraSize)
        {
			gridMaterial.SetFloat ("_GridThickness", 0);
        } else
        {
			gridMaterial.SetFloat ("_GridThickness", 0.02f);
		}
	}

    public void StartLevelGame()
    {
        zoomAdedValue = 0;
        CheckRotation();
    }

    public void ZoomOutOfGameWin() {
        // Grows the target by a fifth, e.g. 4 to 4.8; Update then eases toward it.
        cameraSizeValue += cameraSizeValue * 0.2f;
    }
}
