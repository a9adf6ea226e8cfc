using UnityEngine;

public class InputSwipe : UIInput
{
    public Vector2 currentSwipe;

    public Vector2 firstPressPos;
    public Vector2 secondPressPos;

    public System.Action OnLeft;
    public System.Action OnRight;

    public void Init(System.Action OnLeft, System.Action OnRight){
        this.OnLeft = OnLeft;
        this.OnRight = OnRight;
    }

    public void Update(SnakeDirection direction)
    {
        // first press
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            // записываем позицию нажатия
            firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }

        // отпускание
        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            // записываем позицию отпускания
            secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

            // определяем направление
            currentSwipe = new Vector3(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

            // нормализуем (из любого положения в одно масштабное?)
            currentSwipe.Normalize();

            float distance = Vector2.Distance(firstPressPos, secondPressPos);
            // если колво пискселей между ними меньше --- выходим
            if(distance < 2) { return; }



            // если это свайп внаправо
            if (currentSwipe.x > 0) {

                if(OnRight != null){ OnRight();  }

            } else {
                // если свай влево (и кoнечно не 0)
                if (currentSwipe.x < 0) {

                    if (OnLeft != null) { OnLeft(); }

                }

            }
        }
    }

    public void ClearInput()
    {
        currentSwipe = firstPressPos = secondPressPos = Vector2.zero;
    }


    public void SetInputButton(SnakeDirection direction){
    }
}
