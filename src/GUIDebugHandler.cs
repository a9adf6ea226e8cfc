/*
 * Shows debug readouts of score, tail count, snake speed and camera orthographic size in four UI
 * texts, refreshed each time GameValuesManager raises UpdatesValue. Start caches the singletons
 * and subscribes, while OnEnable and OnDisable tie that subscription to whether the object is
 * active. It can also wipe every saved PlayerPrefs key.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIDebugHandler : MonoBehaviour
{
    // Private
    private TailController TailC; // получаем куда сохранен хвост в туторе
    private GameValuesManager GameValues;
    private MoveSnake Snake;

    // Camera
    private Camera GameCamera;

    //UI
    public Text txtPoint;
    public Text textTailCount;
    public Text textTailSpeedSnake;
    public Text textTailCameraSize;

    private void Start()
    {
        TailC = TailController.GetSingltone;
        GameValues = GameValuesManager.GetSingltone;
        Snake = MoveSnake.GetSinglton;
        // The camera is taken from the CameraController object, so that object must carry a Camera
        // component.
        GameCamera = CameraController.GetSinglton.gameObject.GetComponent<Camera>();
        // OnEnable мог уже подписаться - не подписываемся второй раз
        GameValuesManager.GetSingltone.UpdatesValue -= UpdateDebugValues;
        GameValuesManager.GetSingltone.UpdatesValue += UpdateDebugValues;
        // Fills the texts at once rather than waiting for the first event.
        UpdateDebugValues();
    }

    public void AddTail()
    {
    }

    public void DecreaseTail()
    {
    }

    /// <summary>
    /// обновления дебаг значений
    /// </summary>
    public void UpdateDebugValues()
    {
        txtPoint.text = "Очков: " + GameValues.Score;
        textTailCount.text = "Хвостов: " + GameValues.AmountTail;
        textTailSpeedSnake.text = "Скорость: " + Snake.speedMove;
        textTailCameraSize.text = "Камера: " + GameCamera.orthographicSize.ToString();
    }

    // Следить за подпиской событии при выключении объекта
    private void OnDisable()
    {
        GameValuesManager.GetSingltone.UpdatesValue -= UpdateDebugValues;
    }

    private void OnEnable()
    {
        // On first activation OnEnable runs before Start, so the manager singleton may not be set
        // yet.
        if (GameValuesManager.GetSingltone != null) { GameValuesManager.GetSingltone.UpdatesValue += UpdateDebugValues; }
    }

    public void DalateSave()
    {
        // This also erases the saved input type, so GUIInputHandler.GetSaveInputType falls back to
        // 1.
        PlayerPrefs.DeleteAll();
    }

    public void OpenAllLevel(){
    }
}
