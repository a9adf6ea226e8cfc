/*
 * Keeps a square grid of GenerationPoint cells laid over the map and, on a timed tick, lets each
 * cell either spread mass (when free) or age its element (when busy), then randomly spawns
 * bonuses, blocks, change-color and color elements on cells that pass per-type checks. The grid
 * exists twice over the same objects: a flat row-major array and a row/column view, while
 * freGenerationPointIndex lists the non-border flat indices that random spawning draws from. Init
 * must run before Update does anything; it builds the 2D view and caches the map origin used to
 * turn world positions into cells. GameStateManager's pause and generation flags gate every tick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GenerationHandler : MonoBehaviour
{
    /// <summary>
    /// Assigned only in Init, so other classes can reach the handler through it only after Init has
    /// run.
    /// </summary>
    public static GenerationHandler Inst;

    /// <summary>
    /// Row-major flat storage: cell (row, column) sits at index row * SizeArrayValue + column, so
    /// it needs at least SizeArrayValue squared entries.
    /// </summary>
    public GenerationPoint[] pointCachArray;                                    //Массив генераторов клеток
    /// <summary>
    /// Flat indices of non-border cells, filled by PointsCalculation; random spawning picks cells
    /// only from this list.
    /// </summary>
    public List<int> freGenerationPointIndex;
    public GenerationPoint[,] pointArray;                                       //Многомерный массив генераторов укороченный

    /// <summary>
    /// Side length of the grid, so 10 gives a 10 x 10 grid of 100 cells.
    /// </summary>
    public int SizeArrayValue = 10;                                             //Замер внутренней сетки генераторов
    /// <summary>
    /// World positions where SpawnBlocks places fixed wall blocks.
    /// </summary>
    public List<Vector2> coordBlocksArray = new List<Vector2>();                //Лист координат расположений блоков

    public ElementsAttribute elementAttribute;                                  // атрибуты элементов
    public int limitColorOfTail = 1000;
    [HideInInspector]
    public bool isGenerate;                                                     //Стоит ли генерировать элементы
    private GenerationPoint tempLinkPoint;

    private Vector3 tempColisionTail;
    public float timeDelayForTick;
    /// <summary>
    /// Time.time at which the next tick may run; starting at 0 lets the first tick fire on the
    /// first eligible Update.
    /// </summary>
    private float _timeCurentDelayTick;
    /// <summary>
    /// Reused scratch index for position lookups; the returned point comes from the grid, not from
    /// this object.
    /// </summary>
    private GenerationPoint.IndexPoint tempIndex = new GenerationPoint.IndexPoint();

    /// <summary>
    /// Subtracted from world positions in GetGenerationPointOfPosition; refreshed by Init,
    /// MapInitSuccesful and PointsCalculation.
    /// </summary>
    private Vector3 positionMap;                       //from global point of start generation

    private Vector3 tempVectorCount;

    private GameStateManager GameState;
    public Transform transformMap;
    private BonusManager bonusManager;
    /// <summary>
    /// True once the tail amount reaches limitColorOfTail, e.g. a limit of 1000 and a tail of 1000
    /// gives true, 999 gives false.
    /// </summary>
    public bool isColorSnake
    {
        get
        {
            if(limitColorOfTail <= GameValuesManager.GetSingltone.AmountTail)
            {
                return true;
            }
            return false;
        }
    }

    public bool isDontShowReviveButton;
    public bool isDontShowAdBanner;
    public bool isShowInterstitialOnStartLevel;
    public bool isShowOffer;

    public int amountSpawnTailOnStart;
    private bool isInit;

    private void Update()
    {
        if (!isInit)
            return;
        CheckTimeTick();
    }

    /// <summary>
    /// Points are wired first because they need only the serialized array; transformMap must be set
    /// before positionMap reads its position, and isInit is raised last so no tick can run on a
    /// half-built handler.
    /// </summary>
    public void Init()
    {
        Inst = this;
        InitializationPoint();
        transformMap = MapHandler.Inst.mapContent;
        GameState = GameStateManager.GetSingltone;
        bonusManager = gameObject.GetComponent<BonusManager>();
        bonusManager.Init();

        positionMap = transformMap.position;
        isInit = true;
    }

    /// <summary>
    /// Re-reads the origin after the map has been positioned, so later position lookups use the new
    /// offset.
    /// </summary>
    public void MapInitSuccesful()
    {
        positionMap = transformMap.position;
    }

    /// <summary>
    /// Rebuilds only the 2D view from the serialized flat array and leaves point state and
    /// freGenerationPointIndex alone; e.g. with size 10, flat index 23 becomes row 2, column 3.
    /// </summary>
    private void InitializationPoint()
    {
        pointArray = new GenerationPoint[SizeArrayValue, SizeArrayValue];
        int index = 0;
        for (int row = 0; row <= SizeArrayValue - 1; row++)
        {
            for (int column = 0; column <= SizeArrayValue - 1; column++)
            {
                pointArray[row, column] = pointCachArray[index];
                index++;
            }
        }
    }

    /// <summary>
    /// Setup pass that replaces all points with new ones, links each to this handler, gives it its
    /// row and column, lets it build its neighbour list, and records its flat index before the map
    /// is asked to compute its layout.
    /// </summary>
    public void PointsCalculation()
    {
        MapHandler currentMap = FindObjectOfType<MapHandler>();

        pointArray = new GenerationPoint[SizeArrayValue, SizeArrayValue];
        pointCachArray = new GenerationPoint[SizeArrayValue * SizeArrayValue];
        freGenerationPointIndex = new List<int>();
        for (int i = 0; i <= pointCachArray.Length - 1; i++)
        {
            pointCachArray[i] = new GenerationPoint();
        }

        int index = 0;
        for (int row = 0; row <= SizeArrayValue - 1; row++)
        {
            for (int column = 0; column <= SizeArrayValue - 1; column++)
            {
                pointArray[row, column] = pointCachArray[index];

                pointArray[row, column].SetGenerationHandler(this);
                //Инициализируем сетку точек
                pointArray[row, column].SetRowAndColumn(row, column);
                pointArray[row, column].InitializationPointArray();

                // индексная строка в глобальном массиве генераторов элементов

                pointCachArray[index].indexInGlobalArray = index;
                // Border cells are kept out of the free list, so random spawning can never choose
                // them.
                if (!pointArray[row, column].isBorder)
                {
                    freGenerationPointIndex.Add(pointCachArray[index].indexInGlobalArray);
                }

                index++;
            }
        }
        isGenerate = true;
        currentMap.MapCulculation(this, false);

        positionMap = currentMap.transform.position;

        Debug.Log("Initialization PointArray Succesful");
    }

    /// <summary>
    /// Visits every cell once per tick, then hands spawning to a coroutine so the spawn passes are
    /// spread over the following frames.
    /// </summary>
    public void Tick()
    {
        for (int row = 0; row <= SizeArrayValue - 1; row++)
        {
            for (int column = 0; column <= SizeArrayValue - 1; column++)
            {
                if (!pointArray[row, column].isBusy)
                {
                    pointArray[row, column].AddMassForNeighboring();
                }else
                {
                    pointArray[row, column].CheckLifeTimeObject();
                }
            }
        }
        StartCoroutine(SpawnedObjects());
    }

    /// <summary>
    /// Each of the countObject attempts picks a random free cell (the upper bound of the integer
    /// Random.Range is exclusive, so the index stays in range); a cell failing its checks is simply
    /// skipped, so fewer than countObject objects, or none, may appear, and one cell can be picked
    /// twice.
    /// </summary>
    public void RandomSpawnObjectToPoint(int countObject, Element.TypeAObject typeObject, Bonus bonus = null)
    {
        if (freGenerationPointIndex.Count > 0)
        {
            for (int indexCountObject = 0; indexCountObject < countObject; indexCountObject++)
            {
                tempLinkPoint = pointCachArray[freGenerationPointIndex[Random.Range(0, freGenerationPointIndex.Count)]];
                switch (typeObject)
                {
                    case Element.TypeAObject.Bonus:
                        // Bonuses need no mass and have no cap, but every neighbour must be free
                        // of snake, bonus and border; neighbour elements are cleared before the
                        // bonus is placed.
                        if (!tempLinkPoint.isBusy && !tempLinkPoint.isSnakeStay && !isBusyFrendsForBonus(tempLinkPoint))
                        {
                            DestroyFriendElement(tempLinkPoint);
                            tempLinkPoint.SpawnObject(typeObject, bonus);
                       
                            tempLinkPoint.SetLifeTime(bonus.lifeTime);
                            bonus._reductionRest = -1;
                        }
                        break;
                    case Element.TypeAObject.Block:
                        // Blocks also need enough mass and room under the block cap, and
                        // isBusyFrends additionally rejects any border within two cells; neighbour
                        // elements are cleared first.
                        if (!tempLinkPoint.isBusy 
                            && !tempLinkPoint.isSnakeStay 
                            && tempLinkPoint.massCount >= this.GetMasCountOfTypeObject(typeObject) 
                            && elementAttribute.maxCountBlock > elementAttribute._curentCountBlock 
                            && !isBusyFrends(tempLinkPoint))
                        {
                            DestroyFriendElement(tempLinkPoint);
                            tempLinkPoint.SpawnObject(typeObject, null);
                            tempLinkPoint.SetLifeTime(GetLifeTimeOfTypeObject(typeObject));
                        }
                        break;
                    case Element.TypeAObject.ChangeColor:
                        // Change-color and color elements skip the neighbour check and leave
                        // neighbouring elements in place.
                        if (!tempLinkPoint.isBusy 
                            && !tempLinkPoint.isSnakeStay 
                            && tempLinkPoint.massCount >= GetMasCountOfTypeObject(typeObject) 
                            && elementAttribute.maxCountChangeColor > elementAttribute._curentCountChangeColor)
                        {
                            tempLinkPoint.SpawnObject(typeObject, null);
                            tempLinkPoint.SetLifeTime(GetLifeTimeOfTypeObject(typeObject));
                        }
                        break;
                    case Element.TypeAObject.Color:
                        if (!tempLinkPoint.isBusy 
                            && !tempLinkPoint.isSnakeStay 
                            && tempLinkPoint.massCount >= GetMasCountOfTypeObject(typeObject) 
                            && elementAttribute.maxCountColor > elementAttribute._curentCountColor)
                        {
                            tempLinkPoint.SpawnObject(typeObject, null);
                            tempLinkPoint.SetLifeTime(GetLifeTimeOfTypeObject(typeObject));
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Types without a case (such as Bonus) get 0, so a mass check against them would always pass.
    /// </summary>
    public int GetMasCountOfTypeObject(Element.TypeAObject typeObject)
    {
        int mas = 0;
        switch (typeObject)
        {
            case Element.TypeAObject.Block:
                mas = elementAttribute.massBlock;
                break;
            case Element.TypeAObject.ChangeColor:
                mas = elementAttribute.massChangeColor;
                break;
            case Element.TypeAObject.Color:
                mas = elementAttribute.massColor;
                break;
        }
        return mas;
    }

    /// <summary>
    /// Types without a case get a lifetime of 0.
    /// </summary>
    private int GetLifeTimeOfTypeObject(Element.TypeAObject typeObject)
    {
        int lifeTime = 0;
        switch (typeObject)
        {
            case Element.TypeAObject.Block:
                lifeTime = elementAttribute.LifeTimeBlock;
                break;
            case Element.TypeAObject.ChangeColor:
                lifeTime = elementAttribute.LifeTimeChangeColor;
                break;
            case Element.TypeAObject.Color:
                lifeTime = elementAttribute.LifeTimeColor;
                break;
        }
        return lifeTime;
    }

    /// <summary>
    /// Two tests are combined with OR: any listed neighbour holding the snake or a bonus, or any
    /// border cell in the 5 x 5 window centred on the point; cells outside the grid are skipped,
    /// e.g. a point at row 0, column 0 checks rows 0..2 and columns 0..2.
    /// </summary>
    public bool isBusyFrends(GenerationPoint _generationPoint)           //занимает ли окрестность какой либо блок
    {
        bool isBusy = false;
        for (int i = 0; i <= _generationPoint.indexPointList.Length - 1; i++)
        {
            if (pointArray[_generationPoint.indexPointList[i].row, _generationPoint.indexPointList[i].column].isSnakeStay || 
               pointArray[_generationPoint.indexPointList[i].row, _generationPoint.indexPointList[i].column].isBonus
               )  
            {
                isBusy = true;
            }
        }

        for (int column = _generationPoint.indexPoint.column - 2; column <= (_generationPoint.indexPoint.column + 2); column++)
        {
            for (int row = _generationPoint.indexPoint.row - 2; row <= (_generationPoint.indexPoint.row + 2); row++)
            {
                if (column >= 0 && column <= (SizeArrayValue - 1) && row >= 0 && row <= (SizeArrayValue - 1) &&  
                    pointArray[row, column].isBorder)
                {
                    isBusy = true;
                }
            }
        }


        return isBusy;
    }

    /// <summary>
    /// Unlike isBusyFrends, border cells count only when they are direct neighbours; there is no
    /// wider 5 x 5 scan.
    /// </summary>
    public bool isBusyFrendsForBonus(GenerationPoint _generationPoint)           //занимает ли окрестность какой либо блок
    {
        bool isBusy = false;
        for (int i = 0; i <= _generationPoint.indexPointList.Length - 1; i++)
        {
            if (pointArray[_generationPoint.indexPointList[i].row, _generationPoint.indexPointList[i].column].isSnakeStay ||
               pointArray[_generationPoint.indexPointList[i].row, _generationPoint.indexPointList[i].column].isBonus ||
               pointArray[_generationPoint.indexPointList[i].row, _generationPoint.indexPointList[i].column].isBorder
               )
            {
                isBusy = true;
            }
        }

        return isBusy;
    }

    /// <summary>
    /// Ticks do not pile up during a pause: once unpaused, the first frame past the deadline runs
    /// one tick and schedules the next timeDelayForTick seconds later.
    /// </summary>
    private void CheckTimeTick()
    {
        if ((Time.time > _timeCurentDelayTick) && !GameState.isPause && GameState.isGenerationTick)
        {
            _timeCurentDelayTick = Time.time + timeDelayForTick;
            Tick();
        }
    }

    /// <summary>
    /// The head marks only isSnakeStay, while body segments mark isTailStay too; passing false
    /// clears the same flags.
    /// </summary>
    public void SetSnakeStayOnPoint(bool isStay, Vector3 positionSnake, bool isHead = false)
    {
        GetGenerationPointOfPosition(positionSnake).isSnakeStay = isStay;

        if (!isHead)
        {
            GetGenerationPointOfPosition(positionSnake).isTailStay = isStay;
        }
    }

    /// <summary>
    /// Maps one world unit to one cell, x to column and y to row, using the absolute offset from
    /// the map origin, e.g. origin (0, 0) and position (3.4, -6.6) give column 3, row 7; values
    /// past the grid clamp to the last index.
    /// </summary>
    public GenerationPoint GetGenerationPointOfPosition(Vector3 position)
    {
        tempVectorCount = position - positionMap;
        tempIndex.column = Mathf.RoundToInt(Mathf.Abs(tempVectorCount.x));
        tempIndex.row = Mathf.RoundToInt(Mathf.Abs(tempVectorCount.y));
        if(tempIndex.column >= SizeArrayValue)
        {
            tempIndex.column = SizeArrayValue - 1;
        }
        if (tempIndex.row >= SizeArrayValue)
        {
            tempIndex.row = SizeArrayValue - 1;
        }
        return pointArray[tempIndex.row, tempIndex.column];
    }

    /// <summary>
    /// Clears the element of every busy neighbour, using the same arguments for each call.
    /// </summary>
    public void DestroyFriendElement(GenerationPoint _generationPoint)
    {
        for (int i = 0; i <= _generationPoint.indexPointList.Length - 1; i++)
        {
            if (pointArray[_generationPoint.indexPointList[i].row, _generationPoint.indexPointList[i].column].isBusy)
            {
                pointArray[_generationPoint.indexPointList[i].row, _generationPoint.indexPointList[i].column].DestroyInPointElement(false, 0);
            }
        }
    }

    /// <summary>
    /// Runs the bonus check, then blocks, change-color and color spawning, each pass one
    /// end-of-frame later than the previous.
    /// </summary>
    private IEnumerator SpawnedObjects()
    {
        bonusManager.CheckSpawnedBonus();
        yield return new WaitForEndOfFrame();
        RandomSpawnObjectToPoint(elementAttribute.countSpawnOnTickBlock, Element.TypeAObject.Block);
        yield return new WaitForEndOfFrame();
        RandomSpawnObjectToPoint(elementAttribute.countSpawnOnTickChangeColor, Element.TypeAObject.ChangeColor);
        yield return new WaitForEndOfFrame();
        RandomSpawnObjectToPoint(elementAttribute.countSpawnOnTickColor, Element.TypeAObject.Color);
    }

    /// <summary>
    /// Children are first copied into a list, then each child carrying an Element has its cell's
    /// element destroyed, except cells whose current lifetime is 0.
    /// </summary>
    public void DestroyAllElement()
    {
        Element element;
        var allChildren = new List<Transform>();
        foreach (Transform child in transformMap)
        {
            allChildren.Add(child);
        }

        for (int i = 0; i < transformMap.childCount; i++)
        {
            if (allChildren[i].gameObject.GetComponent<Element>() != null)
            {
                element = allChildren[i].gameObject.GetComponent<Element>();
                if (element.parentPoint.GetCurrentLifeTime != 0)
                {
                    element.parentPoint.DestroyInPointElement(false, 0);
                }     
            }
        }
    }

    public void SpawnBlocks()
    {
        foreach(var blocK in coordBlocksArray)
        {
            SpawnBlocks(blocK);
        }
    }

    /// <summary>
    /// The cell is marked border and busy before the block is spawned, so ticks treat it as
    /// occupied and spawning checks treat it as a wall.
    /// </summary>
    private void SpawnBlocks(Vector2 pos)
    {
        GenerationPoint tempPoint = GetGenerationPointOfPosition(pos);
        tempPoint.isBorder = true;
        tempPoint.isBusy = true;
        tempPoint.SpawnObject(Element.TypeAObject.Block);
    }

    /// <summary>
    /// Serialized per-type settings: mass a cell needs, lifetime, spawn attempts per tick and
    /// maximum count; this class only reads the _curent counts when comparing them with the caps.
    /// </summary>
    [System.Serializable]
    public class ElementsAttribute
    {
        [Header("Block Propherty____________")]
        public int massBlock;
        public int LifeTimeBlock;
        public int countSpawnOnTickBlock;
        public int maxCountBlock;
        [HideInInspector]
        public int _curentCountBlock;

        [Header("Color Propherty____________")]
        public int massColor;
        public int LifeTimeColor;
        public int countSpawnOnTickColor;
        public int maxCountColor;
        [HideInInspector]
        public int _curentCountColor;

        [Header("ChangeColor Propherty______")]
        public int massChangeColor;
        public int LifeTimeChangeColor;
        public int countSpawnOnTickChangeColor;
        public int maxCountChangeColor;
        [HideInInspector]
        public int _curentCountChangeColor;

        [Header("__________________________")]
        public int maxMassPoint;

        public int amountColors = 4;
        
    }
}
