// Страница без своей логики
public class UIPage : UIScreen
{
}
