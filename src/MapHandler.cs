/*
 * Places the map content under the generation grid and hands it to GenerationHandler.
 */
using UnityEngine;

public class MapHandler : MonoBehaviour
{
    public static MapHandler Inst;

    public Transform mapContent;

    void Awake()
    {
        Inst = this;
    }

    // ставит контент карты под сетку генерации; isCenter - сетка вокруг позиции карты
    public void MapCulculation(GenerationHandler generationHandler, bool isCenter)
    {
        // For example, isCenter with SizeArrayValue 20 gives an offset of 10, so the content sits
        // at the map's position minus (10, 10, 0).
        int offset = isCenter ? generationHandler.SizeArrayValue / 2 : 0;
        mapContent.position = transform.position - new Vector3(offset, offset, 0);
        generationHandler.transformMap = mapContent;
        // transformMap is set before MapInitSuccesful is called, so generation already has its map
        // when it is told that the map is ready.
        generationHandler.MapInitSuccesful();
    }
}
