// Элементы окна, которые UIScreen включает и выключает при смене ориентации
public interface IUIScreenBehaviour
{
    void Enable();
    void Disable();
}
