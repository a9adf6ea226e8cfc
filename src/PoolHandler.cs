/*
 * Reuses disabled game objects per Element.TypeAObject instead of instantiating new ones. Awake
 * publishes GetSingltone and fills one queue per poolItems entry with startAmount disabled copies
 * of its prefab, parented under this object. GetObjectForType takes from the queue, or
 * instantiates when the queue is empty. DestroyObject and DestroyTailObject disable the object,
 * reparent it under the pool and queue it again. Handing out or returning a Block, Color or
 * ChangeColor object also moves GenerationHandler's on-field counter for that type up or down by
 * one.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolHandler : MonoBehaviour
{
    public static PoolHandler GetSingltone;

    [System.Serializable]
    public class PoolItem
    {
        public Element.TypeAObject type;
        public GameObject prefab;
        public int startAmount;
    }

    public PoolItem[] poolItems;

    /// <summary>
    /// Only disabled objects waiting for reuse sit in these queues; objects that have been handed
    /// out are not tracked.
    /// </summary>
    private Dictionary<Element.TypeAObject, Queue<GameObject>> freeObjects = new Dictionary<Element.TypeAObject, Queue<GameObject>>();

    void Awake()
    {
        GetSingltone = this;
        foreach (var item in poolItems)
        {
            // A second entry with the same type replaces this queue, so the copies made for the
            // first entry stay as children and are never handed out.
            freeObjects[item.type] = new Queue<GameObject>();
            for (int i = 0; i < item.startAmount; i++)
            {
                freeObjects[item.type].Enqueue(CreateObject(item));
            }
        }
    }

    private GameObject CreateObject(PoolItem item)
    {
        GameObject go = Instantiate(item.prefab, transform);
        go.SetActive(false);
        return go;
    }

    // объект выдается выключенным, включает его тот, кто ставит на поле
    public GameObject GetObjectForType(Element.TypeAObject type)
    {
        // A type with no poolItems entry throws KeyNotFoundException here, because freeObjects has
        // no queue for it.
        GameObject go = freeObjects[type].Count > 0 ? freeObjects[type].Dequeue() : CreateObject(GetPoolItem(type));
        ChangeCountOnField(type, 1);
        return go;
    }

    // настройки пула для типа, из них создается новый объект
    private PoolItem GetPoolItem(Element.TypeAObject type)
    {
        foreach (var item in poolItems)
        {
            if (item.type == type)
            {
                return item;
            }
        }
        return null;
    }

    public void DestroyObject(Element element)
    {
        ChangeCountOnField(element.typeObject, -1);
        ReturnObject(element.typeObject, element.gameObject);
    }

    public void DestroyTailObject(GameObject go)
    {
        ReturnObject(Element.TypeAObject.Tail, go);
    }

    private void ReturnObject(Element.TypeAObject type, GameObject go)
    {
        go.SetActive(false);
        go.transform.parent = transform;
        freeObjects[type].Enqueue(go);
    }

    // счетчики, которые GenerationHandler сверяет с максимумом
    private void ChangeCountOnField(Element.TypeAObject type, int value)
    {
        GenerationHandler.ElementsAttribute attribute = GenerationHandler.Inst.elementAttribute;
        switch (type)
        {
            case Element.TypeAObject.Block: attribute._curentCountBlock += value; break;
            case Element.TypeAObject.Color: attribute._curentCountColor += value; break;
            case Element.TypeAObject.ChangeColor: attribute._curentCountChangeColor += value; break;
        }
    }
}
