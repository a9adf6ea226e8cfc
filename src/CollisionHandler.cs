/*
 * Tests the snake head once per call. It scans the map's children for elements still at their
 * spawn point and within distanceColision of the head, reports the first hit to
 * CollisionEventHandler and stops. Only when no element hits does it check whether the head's grid
 * point holds tail.
 */
using UnityEngine;

public class CollisionHandler : MonoBehaviour
{
    public static CollisionHandler GetSingltone;

    void Awake()
    {
        GetSingltone = this;
    }

    public void CheckCollision()
    {
        GenerationHandler generation = GenerationHandler.Inst;
        Vector3 head = MoveSnake.GetSinglton.transform.position;

        foreach (Transform child in generation.transformMap)
        {
            Element element = child.gameObject.GetComponent<Element>();

            // только элементы, которые еще стоят в своей точке
            if (element == null || element.parentPoint == null || element.parentPoint.spawnedGameObject != element.gameObject) { continue; }

            if (Vector3.Distance(child.position, head) <= element.distanceColision)
            {
                CollisionEventHandler.GetSingltone.CollisionElement(element);
                return;
            }
        }

        if (generation.GetGenerationPointOfPosition(head).isTailStay)
        {
            CollisionEventHandler.GetSingltone.CollisionTail();
        }
    }
}
