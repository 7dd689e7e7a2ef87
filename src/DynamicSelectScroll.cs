/*
 * Runs a horizontal card selector that keeps only about one screen's worth of cards alive and
 * recycles them while an inner layer object is dragged or tweened. Card configs come once from a
 * Lua global string parsed as JSON. Start, or the first public call, builds mDynamicItemMaxCount
 * cards side by side under the layer and records each card's base position. Touch handlers move
 * the layer directly while dragging; on release they tween it so the nearest card is centered,
 * then play that card's Spine animation. Each frame, Update clamps or springs the layer back at
 * the ends in bounded mode, swaps one off-screen card to the other side every other frame,
 * rescales cards by their distance from world x zero, and plays the hint animation after a spell
 * without touch. Two list pointers and two config indices track the cards at the left and right
 * ends, and every recycle moves all four together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using AssetBundleBrowser.AssetBundlePacker;
using Spine.Unity;
using Spine;

public class DynamicSelectScroll : MonoBehaviour 
{
    public enum ItemLockType
	{
		Unlock,
		/// <summary>
		/// Compared against ItemConfig.lockType as (int)ItemLockType.IapLock in CreateItemByPrefab.
		/// </summary>
		IapLock
	}
    /// <summary>
    /// One card's settings, filled by JsonUtility from the Lua string in GetItemConfigWrapper, so
    /// field names must match the JSON keys exactly.
    /// </summary>
    [Serializable]
    public class ItemConfig
    {
        public string key;  // 包含"item"就认为是普通类型的item,包含"moreGame"就认为是MoreGame类型的item
        /// <summary>
        /// Ordering key read only by ItemConfigComparer.
        /// </summary>
        public int sequenceNum;
        public int lockType;    // 锁定类型，参见ItemLockType
        public string itemMTKey; // itemMT缓存系统的key,该key用于MT缓存系统调用图片的加载

        // 以下都是item普通类型时需要的配置数据
        public string itemPicPath; // 选关item中图片的路径
        public string itemSkDataAssetPath; // 选关item中动画文件json的路径
        public string itemSkDynamicAssetPath; // 选关item中动画文件动态的旧属性
        public string itemSkChangeShapePath; // 选关item中动画文件动态纹理的路径
        public string itemSkChangeShapeLianRouPath; // 选关item中动画文件动态纹理的路径
        public string itemSkOnMidAniName; // 当Item渐渐移动到屏幕中心时，要播放的动画规定名称
        public string itemSkSelectAniName; // 当Item点击时，要播放的动画规定名称
        public float itemPicScale; // 选关item中图片的缩放比例
        public float itemPicOffsetPosY; // 选关item中图片的y值偏移量
        public string itemIdleSoundKey; // item的默认声音,该值是以后创建itemSoundMixPlayer时参数内容
        public string itemSelectedSoundKey; // item选中时的声音,该值是以后创建itemSoundMixPlayer时参数内容
        public string miniGameName001; // 小游戏001的名称
        public string miniGameName002; // 小游戏002的名称
        public string miniGameName003; // 小游戏003的名称
        public string shapeSkSpAni001; // 对应该形状的SpAni动画名字
        public string shapeSkSpAni002; // 对应该形状的SpAni动画名字
    }
	/// <summary>
	/// JsonUtility cannot parse a top-level JSON array, so GetItemConfigWrapper wraps the config
	/// list in an object with a single "array" field matching this class.
	/// </summary>
	[Serializable]
	public class ItemConfigWrapper
	{
		public ItemConfig[] array;
	}

    /// <summary>
    /// Sorts configs by ascending sequenceNum, so a config with 3 comes before one with 7; equal
    /// numbers compare as 0.
    /// </summary>
    public class ItemConfigComparer : IComparer<ItemConfig>   
    {  
        public int Compare(ItemConfig config01, ItemConfig config02)
        {  
            return config01.sequenceNum.CompareTo(config02.sequenceNum);  
        }  
    }  

    /// <summary>
    /// Run when a layer move finishes: at once when the move time is zero, otherwise from a DOTween
    /// sequence that StopAutoMoveAni can kill.
    /// </summary>
    public delegate void AutoMoveEndCallback();

    public delegate void SelectScrollTouchEventCallback(GameObject go, PointerEventData data);

   
    [Space(10)]
    [Header("---Item属性相关---")]
    [Tooltip("item预制体的路径")]
    [Customer("item预制体", "", false)]
    public GameObject ItemPrefabGo;
    [Tooltip("item类型的MoreGame的路径")]
    [Customer("moreGame预制体", "", false)]
    public GameObject ItemMoreGamePrefabGo;

    /// <summary>
    /// Listener on the scroll root itself; drag offsets are read from its PixelOffsetPos.
    /// </summary>
    private DeerUIEventListener mUIEvent;

    /// <summary>
    /// Live cards only, not one per config; it is used as a ring whose ends are given by
    /// mLeftmostPointerNum and mRightmostPointerNum.
    /// </summary>
    private List<GameObject> mAllItemList = new List<GameObject>();

    // 用于记录所有子节点的父节点对象
    private GameObject mSelectScrollGo;
    /// <summary>
    /// Parent of every card, so moving this one transform scrolls them all; its local x is the
    /// scroll position.
    /// </summary>
    private GameObject mItemLayerGo;
    /// <summary>
    /// Card last found near world x zero, or last centered by a move; cleared on touch begin.
    /// </summary>
    private GameObject mScreenMidItemGo;

    private bool mIsAuditChannel;
    private bool mIsHuaWeiChannel;

    private ItemConfigWrapper mItemConfingArray;
    
    /// <summary>
    /// Width of the first card, used as the margin that decides when a card is fully off-screen.
    /// </summary>
    private float mItemWidth;
    private Camera mMainCamera;
    /// <summary>
    /// Layer x sampled on odd frames and compared on even frames to tell the scroll direction.
    /// </summary>
    private float mItemLayerPrePosX;
    private float mPixelSizeAdjustment = 1f;
    /// <summary>
    /// Number of cards kept alive, set in Awake to the screen's capacity plus two.
    /// </summary>
    private int mDynamicItemMaxCount = 1;
    /// <summary>
    /// Index into mAllItemList of the card at the left end; after recycling it need not be 0.
    /// </summary>
    private int mLeftmostPointerNum = 0;
    private int mRightmostPointerNum = 1;
    /// <summary>
    /// Index into the config array of the left-end card, which is a different numbering from the
    /// list pointers.
    /// </summary>
    private int mLeftmostItemConfigNum = 0;
    private int mRightmostItemConfigNum = 1;
    /// <summary>
    /// Largest layer x allowed in bounded mode; the layer may overshoot the centering position by
    /// SpringbackWidth before being held.
    /// </summary>
    private float mLeftBorderX;
    /// <summary>
    /// Smallest layer x allowed in bounded mode, replaced by an exact value once the last config's
    /// card exists.
    /// </summary>
    private float mRightBorderX;
    
    private float mScreenWidth;

    private bool mIsUpdateItemSize = true;
    private bool mIsUpdateCheckIsNoTouch = true;
    /// <summary>
    /// Set while a release tween runs so that crossing a border starts a springback instead of a
    /// hard clamp; cleared only by StopMomentumAni.
    /// </summary>
    private bool mIsMomentumAni = false;
    /// <summary>
    /// Stays true from PlaySpringbackAni until the next touch begin, and while it is true
    /// CheckLeftAndRightBorder does nothing.
    /// </summary>
    private bool mIsSpringbackAni = false;

    /// <summary>
    /// Seconds since the last touch or since the last hint animation completed.
    /// </summary>
    private float mUpdateTime;
    private bool mIsPlayingItemThingAni;

    /// <summary>
    /// Peak sideways nudge of a card in GetUpdateOffsetLocalPos; recomputed in Awake from the size
    /// range.
    /// </summary>
    private float mMaxOffsetPosX = 55f;
    private SelectScrollTouchEventCallback mPlayItemThingAniCallback;
    private SelectScrollTouchEventCallback mItemOnSingleClickCallback;
    private SelectScrollTouchEventCallback mItemOnTouchBeginCallback;
    private SelectScrollTouchEventCallback mItemOnMovingCallback;
    private SelectScrollTouchEventCallback mItemOnTouchEndCallback;
    private Action<string> mPlaySoundEffectCallback;
    /// <summary>
    /// DOTween target id given to the delay sequences, so StopAutoMoveAni can kill pending
    /// callbacks that are not attached to the layer transform.
    /// </summary>
    private string mDoTweenAniTargetString = "SceneScrollMoveAni";

    [Header("---基础属性相关---")]
    [Tooltip("滚动栏触发事件的宽度")]
    [Customer("滚动栏触发事件的宽度", "", false)]
    public float ScrollWidth = 1663;
    [Tooltip("滚动栏触发事件的高度")]
    [Customer("滚动栏触发事件的高度", "", false)]
    public float ScrollHeight = 768;
    [Tooltip("item之间的间距")]
    [Customer("item之间的间距", "", false)]
    public float ItemSpacing = 460;
    [Tooltip("是否会随Touch事件移动")]
    [Customer("是否会随Touch事件移动", "", false, true)]
    public bool IsMoveEnable = true;
    [Tooltip("是否是有尽头的滚动模式，如果为false，则是衔尾蛇一样的循环显示模式")]
    [Customer("滚动栏是否有尽头", "", false)]
    public bool IsHaveEndType = true;
    [Tooltip("滚动栏回弹的像素宽度")]
    [Customer("回弹的宽度", "IsHaveEndType", false)]
    public float SpringbackWidth = 40;
    [Tooltip("item在屏幕中间时的比例")]
    [Customer("item的最大比例", "", false)]
    public float ItemMaxSize = 1;
    [Tooltip("item在屏幕两边时的最小比例")]
    [Customer("item的最小比例", "", false)]
    public float ItemMinSize = 0.6f;
    [Tooltip("item在屏幕中的大小比例之间变化的快慢，数值越大，变化越慢")]
    [Customer("item在大小比例之间变化的速率", "", false)]
    public float ItemMinScreenWidth = 5;
    [Tooltip("当玩家一段时间之后没有触摸屏幕时，会自动调用动画回调，需要播放动画时，请在回调中处理")]
    [Customer("没有触摸屏幕时，播放提示动画的时间间隔", "", false)]
    public float NoTouchAniDelayTime = 5;

    [Space(10)]
    [Header("---自动滚动相关---")]
    [Tooltip("如果是大退之后的第一次展示，需要播放滚动效果，播放该滚动效果时的总时间")]
    [Customer("第一次自动滚动显示时，滚动的总时间", "", false)]
    public float ShowAutoMoveAniTime = 1;
    [Tooltip("自动滚动显示item时，最开始显示的item的编号")]
    [Customer("自动滚动时，最开始显示的item的编号", "", false)]
    public int AutoMoveAniStartNum = 6;
    [Tooltip("自动滚动显示item时，最后停止在的item的编号，同时也是非第一次显示时，进入场景会看到的item的编号")]
    [Customer("最后停止在的item的编号", "", false)]
    public int AutoMoveAniEndNum = 3;
    [Tooltip("自动滚动显示item时，从开始位置回滚到结束位置时，回滚的item的编号")]
    [Customer("回滚的item的编号", "", false)]
    public int AutoMoveAniReverseNum = 1;

    void Awake()
    {
        // Must run before Start, because InitDynamicItem and GetItemConfigWrapper read the camera,
        // the screen width and the audit flag set here.
        mSelectScrollGo = this.gameObject;
        // 设置尺寸
        mSelectScrollGo.GetComponent<RectTransform>().sizeDelta = new Vector2(ScrollWidth, ScrollHeight);
        // 设置背景是透明的
        DeerCSUtils.GetComponent<Image>(mSelectScrollGo).color = new Color(1,1,1,0);
        // 找到itemLayerGo
        mItemLayerGo = WJUtils.FindGameObjectByNameInAllChildren(mSelectScrollGo, "itemLayer");

        // With the defaults 1 and 0.6, this gives 0.4 * 150 - 5 = 55.
        mMaxOffsetPosX = (ItemMaxSize - ItemMinSize) * 150 - 5;

        // 初始化判断是不是审核渠道
        mIsAuditChannel = WJUtils.GetChannelName() == "AUDIT";
        // Fixed to true here, so CreateItemByPrefab always takes the IAP lock check.
        mIsHuaWeiChannel = true;

        // 初始化像素调整的尺寸
        mPixelSizeAdjustment = DeerCSUtils.GetPixelSizeAdjustment();

        // 初始化屏幕宽度信息
        mScreenWidth = Screen.width * mPixelSizeAdjustment;

        mMainCamera = Camera.main;
        
        // For example, a scaled width of 2048 and spacing 460 give ceil(4.45) = 5 cards, plus 2
        // spare cards, so 7 are kept.
        int maxNum = Mathf.CeilToInt(mScreenWidth / ItemSpacing);
        mDynamicItemMaxCount = maxNum + 2;

        mUIEvent = DeerCSUtils.GetComponent<DeerUIEventListener>(mSelectScrollGo);
        mUIEvent.OnTouchBegin += SelectScrollOnTouchBegin;
        mUIEvent.OnMoving += SelectScrollOnMoving;
        mUIEvent.OnTouchEnd += SelectScrollOnTouchEnd;
    }

    // Use this for initialization
    void Start () 
    {
        // Skipped inside InitDynamicItem if a public Show call already built the cards through
        // CheckIsInitItem.
        InitDynamicItem();
    }
    
    /// <summary>
    /// Gives the config index for the i-th card from a starting index. In loop mode it wraps once,
    /// so with 10 configs a start of -2 gives 8 for the first card; bounded mode returns the raw
    /// sum.
    /// </summary>
    private int GetInitDynamicItemCreateNum(int initItemConfigNum, int currCreatenNum)
    {
        int result = currCreatenNum + initItemConfigNum;
        
        if ( ! IsHaveEndType && result < 0 )
        {
            result = mItemConfingArray.array.Length + result;
        }
        else if ( ! IsHaveEndType && result > mItemConfingArray.array.Length - 1 )
        {
            result = result - mItemConfingArray.array.Length;
        }
        return result;
    }

    // 用于初始化创建所有Item
    private void InitDynamicItem(int initItemConfigNum = 0)
    {
        // Building twice would leave the old cards in the layer, so rebuild callers clear
        // mAllItemList first.
        if (mAllItemList.Count != 0)
            return;
        
        mItemConfingArray = GetItemConfigWrapper();
        // 创建动态的item
        int currCreateItemCount = 0;
        GameObject itemGo = null;
        for ( int i = 0; i < mDynamicItemMaxCount; i++)
        {
            int num = GetInitDynamicItemCreateNum(initItemConfigNum, i);
            // In bounded mode indices are not wrapped, so the config array needs at least
            // initItemConfigNum + mDynamicItemMaxCount entries.
            itemGo = CreateItem(mItemConfingArray.array[num]);
            
            if(itemGo)
                mAllItemList.Add(itemGo); 
            // Counts configs consumed even when CreateItem gives null, so mRightmostItemConfigNum
            // below follows configs rather than cards.
            currCreateItemCount++;
        }
        // 重新设置Item的显示位置
        RefreshItemPosAndEvent(initItemConfigNum);
        
        // 初始化指针
        mLeftmostPointerNum = 0;
        // Right after a build the ring is in plain order: the leftmost card is at index 0 and the
        // rightmost at Count - 1.
        mRightmostPointerNum = mAllItemList.Count - 1;
        mLeftmostItemConfigNum = initItemConfigNum;
        mRightmostItemConfigNum = currCreateItemCount - 1 + initItemConfigNum;
        
        // In loop mode a start index before 0 or past the end is wrapped, as
        // GetInitDynamicItemCreateNum did for the cards.
        if ( ! IsHaveEndType && mLeftmostItemConfigNum < 0 )
        {
            mLeftmostItemConfigNum = mItemConfingArray.array.Length + mLeftmostItemConfigNum;
        }
        if ( ! IsHaveEndType && mRightmostItemConfigNum > mItemConfingArray.array.Length - 1 )
        {
            mRightmostItemConfigNum = mRightmostItemConfigNum - mItemConfingArray.array.Length;
        }
        
        // 防止程序员配置的Item过多或者是过少，而导致自动滚动的情况出现异常
        if (AutoMoveAniStartNum > mItemConfingArray.array.Length || AutoMoveAniStartNum < 0)
        { AutoMoveAniStartNum = mItemConfingArray.array.Length; }
                
        if (AutoMoveAniEndNum > mItemConfingArray.array.Length || AutoMoveAniEndNum < 0)
        { AutoMoveAniEndNum = mItemConfingArray.array.Length; }
        
        if (AutoMoveAniReverseNum > mItemConfingArray.array.Length || AutoMoveAniReverseNum < 0)
        { AutoMoveAniReverseNum = 1; }
    }

    private void PlaySoundEffect(string soundKey)
    {
        if (mPlaySoundEffectCallback != null) {
            mPlaySoundEffectCallback(soundKey);
        }
    }

    // 重置Item的显示位置和事件的重置
    private void RefreshItemPosAndEvent(int initItemConfigNum = 0)
    {
        // Needs at least one card, and assumes all cards share the first card's width.
        mItemWidth = mAllItemList[0].GetComponent<RectTransform>().sizeDelta.x;

        // 设置Item相同的y值
        float itemInitLeftPosX = - Mathf.Floor(mDynamicItemMaxCount * 0.5f) * ItemSpacing + mScreenWidth * 0.5f;
        Vector3 itemLeftSaveLocalPos = new Vector3(itemInitLeftPosX, 0, 0);

        for ( int i = 0; i < mAllItemList.Count; i++ )
        {
            GameObject itemGo = mAllItemList[i];
            Transform itemTrans = itemGo.transform;
            if ( i == 0 )
            {
                // Every card takes the first card's own y, so only x comes from the layout.
                itemLeftSaveLocalPos.y = itemTrans.localPosition.y;
                itemTrans.localPosition = itemLeftSaveLocalPos;
            }
            else
            {
                itemTrans.localPosition = itemLeftSaveLocalPos + new Vector3(ItemSpacing * i, 0, 0);
            }

            // 设置Item的事件
            DeerUIEventListener itemModeUIEvent = DeerCSUtils.GetComponent<DeerUIEventListener>(itemGo);
            itemModeUIEvent.IsRaycastToParentEvent = true;

            GameObjectInfo itemInfo = DeerCSUtils.GetComponent<GameObjectInfo>(itemGo);
            // Records this laid-out position as the base that UpdateItemSize and recycling later
            // read with GetSavedLocalPos.
            itemInfo.SaveAllCurrentState();
        }

        // 设置左右临界的x值
        mLeftBorderX = SpringbackWidth - itemInitLeftPosX + initItemConfigNum * ItemSpacing;
        // Provisional right limit, e.g. -460 * 10 - 80 - 1024 = -5704 for 10 configs;
        // CheckCirculateItemLeftMove replaces it once the last card exists.
        mRightBorderX = - ItemSpacing * mItemConfingArray.array.Length - SpringbackWidth * 2 - mScreenWidth * 0.5f;
    }

    private string GetLocalizeJsonPath(string assetPath)
    {
        if (DeerCSUtils.IsChinese()) {
            // Every dot in the path is replaced, so "a/b.json" becomes "a/b_Chinese.json".
            assetPath = assetPath.Replace(".", "_Chinese.");
        }
        return assetPath;
    }

    // 获取Item配置详细数据
    private ItemConfigWrapper GetItemConfigWrapper()
    {
        // Parsed once and cached, so later changes to the Lua global are not picked up.
        if (mItemConfingArray != null)
        {
            return mItemConfingArray;
        }
        // 找到配置详细数据
        XLua.LuaEnv luaEnv = XLuaManager.Instance.GetLuaEnv();
        string contentString = luaEnv.Global.Get<string>("DataManagerMainSceneSelectItem");
        // A Lua string such as {...},{...} becomes { "array": [{...},{...}]} so JsonUtility can
        // read it into the wrapper.
        string itemConfigArrayString = "{ \"array\": [" + contentString + "]}";
        ItemConfigWrapper result = JsonUtility.FromJson<ItemConfigWrapper>(itemConfigArrayString);

        // 如果是审核渠道的话就把里面的moreGame过滤掉
        if ( mIsAuditChannel ) 
        {
            List<ItemConfig> tempList = new List<ItemConfig>();
            for ( int i=0; i < result.array.Length; i++ )
            {
                ItemConfig itemConfig = result.array[i];
                // Case-sensitive substring test, the same one CreateItem uses to pick the moreGame
                // prefab.
                if (! itemConfig.key.Contains("moreGame") )
                {
                    tempList.Add(itemConfig);
                }
            }
            result.array = tempList.ToArray();
        }

        return result;
    }

    // 根据前置动态的加载item
    GameObject CreateItemByPrefab(ItemConfig config)
    {
        if (ItemPrefabGo == null) {
            return null;
        }
        
        // Parented to the item layer, so the card scrolls with it.
        GameObject itemGo = Instantiate(ItemPrefabGo, mItemLayerGo.transform);
        
        // 关闭editor中添加默认模式
        if (itemGo.GetComponent<Animator>()) {
            // Keeps an Animator on the prefab from overriding the position and scale set below.
            itemGo.GetComponent<Animator>().enabled = false;
        }
        
        GameObject itemSk = WJUtils.FindGameObjectByNameInAllChildren(itemGo, "itemSk");
                
        MainSceneItemConfig itemConfigGo = DeerCSUtils.GetComponent<MainSceneItemConfig>(itemGo);
        itemConfigGo.itemConfig = config;
        // 需要修改的骨骼
        string[] skinChangeTextures = new string[]{config.itemSkChangeShapePath, config.itemSkChangeShapeLianRouPath};
        // Paired by index with skinChangeTextures: the first path goes to the first attachment
        // name, the second to the second.
        string[] attachmentsNames = new string[]{"xingzhuang", "lianrou"};
        Skeleton skeleton = itemSk.GetComponent<SkeletonAnimation>().skeleton;
        MeshRenderer curMeshRenderer = itemSk.GetComponent<MeshRenderer>();
        for (int i = 0; i < skinChangeTextures.Length; i++)
        {
            // 动态更改纹理
            Texture2D newTexture = (Texture2D)ResourcesManager.LoadByRelativePath(skinChangeTextures[i]);
            itemSk.GetComponent<SpineAttachmentChange>().ChangeTexture(skeleton, curMeshRenderer, attachmentsNames[i], newTexture);   
        }
        
        // The configured scale is multiplied by 100, so an itemPicScale of 0.01 gives a local
        // scale of 1.
        itemSk.transform.localScale = Vector3.one * config.itemPicScale * 100;
        itemSk.transform.localPosition += new Vector3(0, config.itemPicOffsetPosY, 0);
        
        GameObjectInfo itemSkInfo = DeerCSUtils.GetComponent<GameObjectInfo>(itemSk);
        // Saved after the scale and y offset, so restoring the skeleton's state keeps the
        // configured look.
        itemSkInfo.SaveAllCurrentState();

        itemGo.transform.localPosition = Vector3.zero;
        itemGo.transform.localScale = Vector3.one;
        // The config key becomes the object name, which ShowGameObjectToScreenCenterByNum later
        // searches for.
        itemGo.name = config.key;
        DeerCSUtils.GetComponent<GameObjectInfo>(itemGo);

        GameObject lockGo = WJUtils.FindGameObjectByNameInAllChildren(itemGo, "lock");
        if (mIsHuaWeiChannel)
        {
            // The lock is shown only for an IapLock config when that purchase is missing and the
            // player pref is not 1; any other case hides it.
            if (config.lockType == (int)ItemLockType.IapLock &&
                ! WJUtils.IsInAppPurchased("lb20200506ksgetall") && 
                PlayerPrefs.GetInt("kidsshape_gameSceneGetFree", 0) != 1)
            {
                lockGo.SetActive(true);
            }
            else
            {
                lockGo.SetActive(false);
            }
        }
        else
        {
            lockGo.SetActive(false);
        }
        
        DeerUIEventListener UIEvent = DeerCSUtils.GetComponent<DeerUIEventListener>(itemGo);
        UIEvent.IsRaycastToParentEvent = true;
        // Removed again in OnDestroy only for cards still in mAllItemList; recycled cards are
        // destroyed with their listener.
        UIEvent.OnSingleClick += ItemOnSingleClick;

        return itemGo;
    }

    // 根据前置动态的加载例行好游item
    GameObject CreateMoreGameByPrefab(ItemConfig config)
    {
		if (ItemMoreGamePrefabGo == null) {
            return null;
        }
		
        GameObject itemGo = Instantiate(ItemMoreGamePrefabGo, mItemLayerGo.transform);

		
        itemGo.transform.localScale = Vector3.one;
        itemGo.transform.localPosition = Vector3.zero;
        itemGo.name = config.key;
        DeerCSUtils.GetComponent<GameObjectInfo>(itemGo);
        
        DeerUIEventListener UIEvent = DeerCSUtils.GetComponent<DeerUIEventListener>(itemGo);
        UIEvent.IsRaycastToParentEvent = true;
        UIEvent.OnSingleClick += ItemOnSingleClick;

        return itemGo;
    }
    
    GameObject CreateItem(ItemConfig config)
    {
        GameObject itemGo = null;
        string key = config.key;
        // "item" is tested first, so a key containing both words builds a normal card. A key with
        // neither word returns null and no card is made.
        if ( key.Contains("item") ) // 普通Item的预制
        {
            itemGo = CreateItemByPrefab(config);
        }
        else if ( key.Contains("moreGame") ) // 例行好游的预制体
        {
            itemGo = CreateMoreGameByPrefab(config);
        }
        return itemGo;
    }
    
    // Item位置设置好之后，更新Item的引玉
    private void RefreshItemState( GameObject itemGo, bool isLeftmost)
    {
        // Recycles the card leaving on the left as a new card on the right, the first branch, or
        // the reverse in the else branch. The config window shifts by one and wraps to the other
        // end of the array.
        if (isLeftmost)
        {
            GameObject rightMostGo = mAllItemList[mRightmostPointerNum];

            // The removed card sat at the leftmost pointer, so the replacement is inserted back at
            // that same index and the other list positions do not shift.
            mAllItemList.Remove(itemGo);
            GameObject.DestroyImmediate(itemGo);

            mRightmostItemConfigNum += 1;
            if ( mRightmostItemConfigNum > mItemConfingArray.array.Length - 1) {
                mRightmostItemConfigNum = 0;
            }
            mLeftmostItemConfigNum += 1;
            if ( mLeftmostItemConfigNum > mItemConfingArray.array.Length - 1) {
                mLeftmostItemConfigNum = 0;
            }
            
            GameObject newGo = CreateItem(mItemConfingArray.array[mRightmostItemConfigNum]);
            // Placed one spacing past the old right end's base position and saved as its own base,
            // so the row stays evenly spaced.
            newGo.transform.localPosition = rightMostGo.GetComponent<GameObjectInfo>().GetSavedLocalPos() + new Vector3(ItemSpacing, 0, 0);
            newGo.GetComponent<GameObjectInfo>().SaveAllCurrentState();
            mAllItemList.Insert(mLeftmostPointerNum, newGo);
        }
        else
        {
            GameObject leftMostGo = mAllItemList[mLeftmostPointerNum];
            mAllItemList.Remove(itemGo);
            GameObject.DestroyImmediate(itemGo);
            
            mLeftmostItemConfigNum -= 1;
            if ( mLeftmostItemConfigNum < 0) {
                mLeftmostItemConfigNum = mItemConfingArray.array.Length - 1;
            }
            mRightmostItemConfigNum -= 1;
            if ( mRightmostItemConfigNum < 0) {
                mRightmostItemConfigNum = mItemConfingArray.array.Length - 1;
            }
            
            GameObject newGo = CreateItem(mItemConfingArray.array[mLeftmostItemConfigNum]);
            // Mirrors the left branch: one spacing before the old left end, inserted back at the
            // rightmost pointer's index, which the destroyed card freed.
            newGo.transform.localPosition = leftMostGo.GetComponent<GameObjectInfo>().GetSavedLocalPos() - new Vector3(ItemSpacing, 0, 0);
            newGo.GetComponent<GameObjectInfo>().SaveAllCurrentState();
            mAllItemList.Insert(mRightmostPointerNum, newGo);
        }
    }

    
    // 检查左边的条目向右移动是否合理，是否应该把右侧更新到左侧
    private void CheckCirculateItemLeftMove()
    {
        // In bounded mode, once the last config is already shown nothing is recycled; the right
        // limit is moved to the saved base position of the last card instead.
        if ( IsHaveEndType && mRightmostItemConfigNum == mItemConfingArray.array.Length - 1)
        {
            // Bounded mode stops recycling once the last config is on the right. For a last card
            // with base x 3784, the limit becomes -3824, so the hold point is 40 past centering
            // it.
            mRightBorderX = -mAllItemList[mRightmostPointerNum].GetComponent<GameObjectInfo>().GetSavedLocalPos().x - SpringbackWidth;
            return;
        }
        
        GameObject leftmostGo = mAllItemList[mLeftmostPointerNum];
        // The card counts as gone once its scaled screen x plus one card width is still below
        // zero.
        float tempWorldPosX = mMainCamera.WorldToScreenPoint(leftmostGo.transform.position).x * mPixelSizeAdjustment + mItemWidth;
        if ( tempWorldPosX < 0 )
        {
            // 移动到右边
            RefreshItemState(leftmostGo, true);
            // The recycled slot becomes the new right end and the left pointer moves on one step,
            // wrapping. With 7 cards, left 0 and right 6 become right 0 and left 1.
            mRightmostPointerNum = mLeftmostPointerNum;
            mLeftmostPointerNum += 1;
            if ( mLeftmostPointerNum > mAllItemList.Count - 1)
            {
                mLeftmostPointerNum = 0;
            }
        }
    }
    
    // 检查右边的条目向左移动是否合理，是否应该把左侧更新到右侧
    private void CheckCirculateItemRightMove()
    {
        // In bounded mode, once config 0 is at the left end, the left limit is set from that
        // card's base so the layer can overshoot its centering position by SpringbackWidth.
        if ( IsHaveEndType && mLeftmostItemConfigNum == 0 )
        {
            mLeftBorderX = SpringbackWidth - mAllItemList[mLeftmostPointerNum].GetComponent<GameObjectInfo>().GetSavedLocalPos().x;
            return;
        }
        
        GameObject rightmostGo = mAllItemList[mRightmostPointerNum];

        float tempWorldPosX = mMainCamera.WorldToScreenPoint(rightmostGo.transform.position).x * mPixelSizeAdjustment;
        // The right card is recycled only after it passes one card width beyond the screen's right
        // edge.
        if ( tempWorldPosX > mScreenWidth + mItemWidth )
        {
            // 移动到左边
            RefreshItemState(rightmostGo, false);
            // Reverses the left-move rotation: left 1 and right 0 become left 0 and right 6 with 7
            // cards.
            mLeftmostPointerNum = mRightmostPointerNum;
            mRightmostPointerNum -= 1;
            if ( mRightmostPointerNum < 0)
            {
                mRightmostPointerNum = mAllItemList.Count - 1;
            }
        }
    }

    private void UpdateCirculateItem()
    {
        float currItemLayerPrePosX = mItemLayerGo.transform.localPosition.x;
        // A layer moving left (x falling) can expose the right side, so the left-end card is
        // checked, and the opposite for a rise. At most one card is recycled per call.
        if ( mItemLayerPrePosX > currItemLayerPrePosX )
        {
            CheckCirculateItemLeftMove();
        }
        else if ( mItemLayerPrePosX < currItemLayerPrePosX )
        {
            CheckCirculateItemRightMove();
        }
    }


	// Update is called once per frame
	void Update () 
    {
        // 检查左右边界
        if (IsHaveEndType)
            CheckLeftAndRightBorder();

        // 更新是否需要循环的检测
        if (Time.frameCount % 2 == 0)
        {
            // Even frames compare the current x with the one sampled on the previous odd frame, so
            // recycling runs every other frame.
            UpdateCirculateItem();
        }
        else
        {
            mItemLayerPrePosX = mItemLayerGo.transform.localPosition.x; 
        }
        
        // 不断更新物体的大小和状态的显示
        if (mIsUpdateItemSize)
        {
            UpdateItemSize();
        }
        // 检测玩家是否没有TOUCH屏幕而播放相应的动画
        if (mIsUpdateCheckIsNoTouch)
        {
            CheckIsNoTouch();
        }
        
    }

    void OnDestroy() {
        mUIEvent.OnTouchBegin -= SelectScrollOnTouchBegin;
        mUIEvent.OnMoving -= SelectScrollOnMoving;
        mUIEvent.OnTouchEnd -= SelectScrollOnTouchEnd;

        for (int i = 0; i < mAllItemList.Count; i++)
        {
            mAllItemList[i].GetComponent<DeerUIEventListener>().OnSingleClick -= ItemOnSingleClick;
        }
    }

    void CheckIsNoTouch()
    {
        // Holding any mouse button 0 or touch keeps the idle timer at zero.
        if (Input.GetMouseButton(0) || Input.touchCount > 0)
        {
            mUpdateTime = 0;
        }
        else
        {
            mUpdateTime += Time.deltaTime;
        }

        // Fires only when nothing is playing. The timer keeps growing during playback, and the
        // completion handlers reset it, so hints repeat NoTouchAniDelayTime after each one ends.
        if (mUpdateTime >= NoTouchAniDelayTime && ! mIsPlayingItemThingAni )
        {
            if (mScreenMidItemGo != null)
            {
                PlayItemThingAni(mScreenMidItemGo);
            }
        }
    }

    private void UpdateItemSize()
    {
        for (int i = 0; i < mAllItemList.Count; i++)
        {
            GameObject itemGo = mAllItemList[i];
            Vector3 currentItemSaveLocalPos = itemGo.GetComponent<GameObjectInfo>().GetSavedLocalPos();

            // Rebuilt from the saved base each frame, so the nudges do not add up over time.
            itemGo.transform.localPosition = currentItemSaveLocalPos + GetUpdateOffsetLocalPos(itemGo, i, currentItemSaveLocalPos);
            Vector3 itemWorldPos = itemGo.transform.position;
            
            float absValue = Mathf.Abs(itemWorldPos.x);

            if (absValue > ItemMinScreenWidth)
            {
                itemGo.transform.localScale = Vector3.one * ItemMinSize;
            }
            else
            {
                float distanceValue =  ItemMaxSize - ItemMinSize;
                // Linear between the sizes. With 1, 0.6 and 5, a card at world x 2.5 gets 1 - 0.4
                // * 0.5 = 0.8.
                itemGo.transform.localScale = Vector3.one * ItemMaxSize - Vector3.one * distanceValue * (absValue / ItemMinScreenWidth);
            }

            // Any card within one world unit of x zero becomes the mid card; when several qualify,
            // the last one in list order wins.
            if (itemGo.transform.position.x < 1 && itemGo.transform.position.x > -1)
            {
                mScreenMidItemGo = itemGo;
            }
        }
    }
    /// <summary>
    /// Gives a card a sideways nudge that depends on how far the layer is from centering it,
    /// measured in spacings.
    /// </summary>
    Vector3 GetUpdateOffsetLocalPos(GameObject itemGo, int itemNum, Vector3 currentItemSaveLocalPos)
    {
        Vector3 result = Vector3.zero;
        float itemLayerCurLocalPosX = mItemLayerGo.transform.localPosition.x;
        float currentItemSaveLocalPosX = -currentItemSaveLocalPos.x;
        // Zero when the layer sits at the card's centering position, that is layer x = -base x.
        float subValue = itemLayerCurLocalPosX - currentItemSaveLocalPosX;
        float tempValue = subValue / ItemSpacing;
        float absValue = Mathf.Abs(tempValue);

        // The nudge rises to its peak at one spacing away and falls back to zero at two. With a
        // peak of 55 and spacing 460, an offset of 230 (0.5) or of 690 (1.5) both give 27.5. Below
        // 0.1 spacing there is no nudge at all.
        if (absValue <= 1 && absValue >= 0.1f)
        {
            result = new Vector3( mMaxOffsetPosX * tempValue, 0, 0);
        }
        else if (tempValue > 1 && tempValue < 2)
        {
            result = new Vector3( mMaxOffsetPosX * (2 - tempValue), 0, 0);
        }
        else if (tempValue < -1 && tempValue > -2)
        {
            result = new Vector3( mMaxOffsetPosX * (-2 - tempValue), 0, 0);
        }
        return result;
    }

    /// <summary>
    /// Returns true when the layer is within the limits or a springback is already running, and
    /// false after acting on a crossed limit.
    /// </summary>
    bool CheckLeftAndRightBorder()
    {
        if (mIsSpringbackAni)
        {
            return true;
        }
        if (mItemLayerGo.transform.localPosition.x >= mLeftBorderX)
        {
            if (mIsMomentumAni)
            {
                // During a release tween, crossing a limit starts a springback; a crossing while
                // dragging simply pins the layer to the limit.
                PlaySpringbackAni(GetSpringbackMovePos());
            }
            else
            {
                mItemLayerGo.transform.localPosition = new Vector3(mLeftBorderX, 0, 0);
            }
            return false;
        }
        
        if (mItemLayerGo.transform.localPosition.x <= mRightBorderX)
        {
            if (mIsMomentumAni)
            {
                PlaySpringbackAni(GetSpringbackMovePos());
            }
            else
            {
                mItemLayerGo.transform.localPosition = new Vector3(mRightBorderX, 0, 0);
            }
            return false;
        }

        return true;
    }

    // 点击Item执行的操作
    void ItemOnSingleClick(GameObject go, PointerEventData data)
    {
        // IsMoveEnable also blocks card clicks, not only dragging.
        if ( ! IsMoveEnable) {
            return;
        }
        //自定义的滚动栏点击事件
        if (mItemOnSingleClickCallback != null)
        {
            mItemOnSingleClickCallback(go, data);
        }
    }

    // 滚动栏Touch开始执行的操作
    void SelectScrollOnTouchBegin(GameObject go, PointerEventData data)
    {
        if ( ! IsMoveEnable) {
            return;
        }
        
        //自定义的滚动栏点击事件
        if (mItemOnTouchBeginCallback != null)
        {
            mItemOnTouchBeginCallback(go, data);
        }
        
        // 初始化当前屏幕中间的Item为null
        mScreenMidItemGo = null;
        
        // A new touch stops any coasting or springback tween, and the callback of a glide still on
        // its way, so the drag moves from where the layer is now.
        StopMomentumAni();
        StopSpringbackAni();
        // Also kills pending sequence callbacks, so a first-show glide or its end callback cannot
        // finish under a new drag.
        StopAutoMoveAni();
    }

    // 滚动栏在Touch过程中执行的操作
    void SelectScrollOnMoving(GameObject go, PointerEventData data)
    {
        if ( ! IsMoveEnable) {
            return;
        }
        
        // 自定义的滚动栏正在运动中的点击事件
        if (mItemOnMovingCallback != null) {
            mItemOnMovingCallback(go, data);
        }
        
        // Only the x of the listener's offset is used; vertical drag is dropped.
        Vector2 distanceVec2 = mUIEvent.PixelOffsetPos;
        Vector3 moveVec3 = new Vector3(distanceVec2.x, 0, 0);
        
        // Zero time with the offset added means the layer follows the finger exactly, with no
        // tween.
        PlayAllSceneAutoMoveAni(moveVec3, 0, true);
    }
    
    // 滚动栏在Touch结束时执行的操作
    void SelectScrollOnTouchEnd(GameObject go, PointerEventData data)
    {
        if ( ! IsMoveEnable) {
            return;
        }

        // 自定义的滚动栏点击事件
        if (mItemOnTouchEndCallback != null)
        {
            mItemOnTouchEndCallback(go, data);
        }
        
        Vector2 disntancePos = mUIEvent.PixelOffsetPos;
        PlayAutoMoveAniWithMaxSizeItem(disntancePos);
    }

    void StopMomentumAni()
    {
        mIsMomentumAni = false;
        // DOKill(false) stops the layer's tweens without completing them, so the layer stays where
        // it is.
        mItemLayerGo.transform.DOKill(false);
    }

    void StopSpringbackAni()
    {
        mIsSpringbackAni = false;
        mItemLayerGo.transform.DOKill(false);
    }

    // 场景移动伺服方法
    void PlayAllSceneAutoMoveAni(Vector3 toPos, float moveTime, bool isAddCurrentPos, bool isLinerAni = false, AutoMoveEndCallback callback = null)
    {
        // With a positive time the callback waits in a sequence tagged with the target id. With
        // zero time it runs at once, before the new position is applied below.
        if ( callback != null )
        {
            if (moveTime > 0)
            {
                var seq = DOTween.Sequence();
                seq.AppendInterval(moveTime);
                seq.AppendCallback(() => {
                    callback();
                });
                
                seq.SetTarget(mDoTweenAniTargetString);
            }
            else
            {
                callback();
            }
        }
        
        if ( isAddCurrentPos )
        {
            // Relative moves keep the layer's current y and z; absolute targets from callers have
            // y and z of zero.
            toPos = mItemLayerGo.transform.localPosition + toPos;
        }
        
        if (moveTime > 0)
        {
            if ( !  isLinerAni)
            {
                // OutQuint starts fast and slows down; the Show methods pass isLinerAni true for a
                // constant speed.
                mItemLayerGo.transform.DOLocalMove(toPos, moveTime).SetEase(Ease.OutQuint);
            }
            else
            {
                mItemLayerGo.transform.DOLocalMove(toPos, moveTime).SetEase(Ease.Linear);
            }
        }
        else
        {
            mItemLayerGo.transform.localPosition = toPos;
        }
    }
    
    void PlayMomentumAni(Vector2 changePos)
    {
        // 判断如果已经更新了有边界动画的时候，这个动画就无效
        Vector2 springbackMovePos = GetSpringbackMovePos();
        // A zero x from GetSpringbackMovePos means the layer is within the limits.
        if (springbackMovePos.x == 0)
        {
            mIsMomentumAni = true;
            Vector3 toDistanceVec3 = new Vector3(changePos.x * 3, 0, 0);
            // For a drag offset of 100 the layer glides 300 over 1 second; the time grows with the
            // offset.
            float runTime = Mathf.Abs(changePos.x) * 0.01f;

            PlayAllSceneAutoMoveAni(toDistanceVec3, runTime, true);
        }
        else
        {
            PlaySpringbackAni(springbackMovePos);
        }
    }
    
    void PlayAutoMoveAniWithMaxSizeItem(Vector2 changePos)
    {
        // 判断如果已经更新了有边界动画的时候，这个动画就无效
        Vector2 springbackMovePos = GetSpringbackMovePos();
        if (springbackMovePos.x == 0)
        {
            mIsMomentumAni = true;
            Vector3 toDistanceVec3 = new Vector3(changePos.x * 0.1f, 0, 0);
            // Time is clamped to 0.3 to 1 second: an offset of 120 gives 0.6, and 20 gives 0.1,
            // raised to 0.3.
            float runTime = Mathf.Abs(changePos.x) * 0.005f;
            if ( runTime < 0.3f ) { runTime = 0.3f; }
            if ( runTime > 1.0f ) { runTime = 1.0f; }

            // The card nearest world x zero after a small predicted shift of one tenth of the drag
            // offset is the one centered.
            GameObject targetItemGo = GetScreenMidItemGo(toDistanceVec3);
            ShowGameObjectToScreenCenter(targetItemGo, runTime, 0, false, () => {
                mScreenMidItemGo = targetItemGo;
                PlayItemThingAni(targetItemGo);
            });
        }
        else
        {
            mScreenMidItemGo = GetScreenMidItemGo(Vector3.zero);
            // The lambda reads mScreenMidItemGo when the springback ends, not when it is queued.
            PlaySpringbackAni(springbackMovePos, () => {
                PlayItemThingAni(mScreenMidItemGo);
            });
        }
    }

    void ItemSkAniComplete(TrackEntry trackEntry)
    {
        // Resets the idle timer so the next hint waits a full NoTouchAniDelayTime after this one.
        mUpdateTime = 0;
        mIsPlayingItemThingAni = false;
    }

    /// <summary>
    /// Same reset as ItemSkAniComplete, with no Spine track entry argument.
    /// </summary>
    void ItemPicPlayAniComplete()
    {
        mUpdateTime = 0;
        mIsPlayingItemThingAni = false;
    }

    float GetSkAniDurationTime(GameObject skGo, string aniName)
    {
		// Returns 0 when there is neither a SkeletonGraphic nor a SkeletonAnimation.
		if (skGo == null || skGo.GetComponent<SkeletonGraphic>() == null && skGo.GetComponent<SkeletonAnimation>() == null)
		{
			return 0;
		}
        
        SkeletonData skeletonData = null;
        // A SkeletonAnimation is preferred when both components exist; a missing animation name
        // gives 0.
        if (skGo.GetComponent<SkeletonAnimation>() != null)
		{
			skeletonData = skGo.GetComponent<SkeletonAnimation>().Skeleton.data;
            if (skeletonData.FindAnimation(aniName) == null)
            {
                return 0;
            }
		}
		else if (skGo.GetComponent<SkeletonGraphic>() != null) {
			skeletonData = skGo.GetComponent<SkeletonGraphic>().Skeleton.data;
            if (skeletonData.FindAnimation(aniName) == null)
            {
                return 0;
            }
		}
        
        if ( skeletonData == null ) { return 0; }

        // Duration in seconds of the named animation.
        return skeletonData.FindAnimation(aniName).duration;
    }
    
    void PlayItemThingAni(GameObject itemGo)
    {
        // 播放中央item的动画
        if (itemGo == null)
        {
            return;
        }
        GameObject itemSk = WJUtils.FindGameObjectByNameInAllChildren(itemGo, "itemSk");
        if (itemSk)
        {
            // Raised before the animation starts and lowered only by ItemSkAniComplete or
            // ItemPicPlayAniComplete, which blocks CheckIsNoTouch from restarting it meanwhile.
            mIsPlayingItemThingAni = true;
            ItemConfig itemConfig = itemGo.GetComponent<MainSceneItemConfig>().itemConfig;
            
            // 获取动画的时间，用于在最后添加个TrackEntry作为动画的延迟播放
            float duration = GetSkAniDurationTime(itemSk, itemConfig.itemSkOnMidAniName);

            // Resetting to setup pose and clearing track 0 stops a half-played animation from
            // blending into the new one.
            itemSk.GetComponent<SkeletonAnimation>().Skeleton.SetBonesToSetupPose();
            Spine.AnimationState animState = itemSk.GetComponent<SkeletonAnimation>().AnimationState;
            animState.ClearTrack(0);
            animState.SetAnimation(0, itemConfig.itemSkOnMidAniName, false).Complete += new Spine.AnimationState.TrackEntryDelegate(ItemSkAniComplete);
			// The idle loop is queued with the mid animation's length as its delay, so it follows
			// the one-shot animation on the same track.
			animState.AddAnimation(0, "aniIdle", true, duration);
            
            if (mPlayItemThingAniCallback != null)
            {
                // The callback gets the skeleton child rather than the card, and null event data.
                mPlayItemThingAniCallback(itemSk, null);
            }
        }
    }

    Vector2 GetSpringbackMovePos()
    {
        if ( ! IsHaveEndType) {
            return Vector2.zero;
        }
        
        Vector3 movePos = Vector3.zero;
        float itemLayerLocalPosX = mItemLayerGo.transform.localPosition.x;
        // Targets are the layer positions that center the first or last card, one SpringbackWidth
        // inside each limit. If both match, the right one wins; callers read an x of zero as no
        // springback.
        if (itemLayerLocalPosX >= mLeftBorderX - SpringbackWidth)
        {
            movePos = new Vector3(mLeftBorderX - SpringbackWidth, 0, 0);
        }
        if (itemLayerLocalPosX <= mRightBorderX + SpringbackWidth)
        {
            movePos = new Vector3(mRightBorderX + SpringbackWidth, 0 , 0);
        }
        return movePos;
    }

    void PlaySpringbackAni(Vector2 movePos, AutoMoveEndCallback callback = null)
    {
        if (movePos.x != 0)
        {
            // Stays set until the next touch begin, so CheckLeftAndRightBorder skips its checks
            // for the rest of this springback.
            mIsSpringbackAni = true;
            float moveTime = 0.5f;
            
            StopMomentumAni();
            // A fixed half-second absolute move with OutQuint easing.
            PlayAllSceneAutoMoveAni(movePos, moveTime, false, false, callback);
        }
    }

    GameObject GetScreenMidItemGo(Vector3 moveOffsetPos)
    {
        GameObject resultGo = null;
        // Cards farther than 10000 world units are never chosen, and an empty list gives null.
        float middleValue = 10000;
        for (int i = 0; i < mAllItemList.Count; i++)
        {
            GameObject itemGo = mAllItemList[i];
            Vector3 itemPos = itemGo.transform.position + moveOffsetPos;
            float absValue = Mathf.Abs(itemPos.x);
            if (absValue < middleValue)
            {
                resultGo = itemGo;
                middleValue = absValue;
            }
        }
        
        return resultGo;
    }

    void CheckIsInitItem()
    {
        // Lets public calls made before Start build the cards on demand.
        if (mAllItemList.Count == 0)
        {
            InitDynamicItem();
        }
    }
    
    float GetWillMovePosX(float moveX)
    {
        if ( ! IsHaveEndType) {
            return moveX;
        }
        
        // Clamps a target layer x to the centering positions of the end cards; loop mode returns
        // it unchanged.
        if ( moveX >= mLeftBorderX - SpringbackWidth)
        {
            moveX = mLeftBorderX - SpringbackWidth;
        }
        else if ( moveX <= mRightBorderX + SpringbackWidth)
        {
            moveX = mRightBorderX + SpringbackWidth;
        }
        return moveX;
    }
    
    void ShowGameObjectToScreenCenterByNum(int showNum, float moveTime = 0, float offsetPosX = 0, bool isAddCurrentPos = false, AutoMoveEndCallback callback = null)
    {
        // showNum is 1-based, so 0 (what a failed name search yields) and anything past the config
        // count are ignored.
        if (showNum < 1 || showNum > mItemConfingArray.array.Length)
        {
            return;
        }
        
        // An instant jump rebuilds the card window around the target instead of scrolling through
        // cards in between.
        if (moveTime <= 0)
        {
            // 销毁已经创建的条目
            if (mAllItemList.Count != 0)
            {
                for (int i = 0; i < mAllItemList.Count; i++)
                {
                    GameObject.DestroyImmediate(mAllItemList[i]);
                }
                mAllItemList.Clear();
            }

            // 创建所有物体 
            int leftNum = showNum - Mathf.CeilToInt(mDynamicItemMaxCount * 0.5f);
            if ( IsHaveEndType )
            {
                if ( leftNum < 0 ) { leftNum = 0; }
                else if ( (leftNum + mDynamicItemMaxCount) > (mItemConfingArray.array.Length - 1))
                {
                    leftNum = mItemConfingArray.array.Length - mDynamicItemMaxCount;
                }
            }
            InitDynamicItem(leftNum);
            
            // 获取目标Item
            GameObject targetGo = WJUtils.FindGameObjectByNameInAllChildren(mItemLayerGo, mItemConfingArray.array[showNum - 1].key);
            if (targetGo != null)
            {
                ShowGameObjectToScreenCenter(targetGo, moveTime, offsetPosX, isAddCurrentPos, callback);
            }
        }
        else
        {
            // Computes the centering x arithmetically instead of finding the card. With a left
            // limit of 396, spacing 460 and showNum 3, this gives 396 - 920 - 40 = -564, the
            // negative of the third card's base 564.
            float toPosX = mLeftBorderX - (showNum - 1) * ItemSpacing - SpringbackWidth;
            toPosX += offsetPosX;
            PlayAllSceneAutoMoveAni(new Vector3(toPosX, 0, 0), moveTime, isAddCurrentPos, true, callback);
        }
    }

    void CreateAssignRangeItem(int leftNum, int rightNum)
    {
        for (int i = 0; i < mAllItemList.Count; i++)
        {
            GameObject.DestroyImmediate(mAllItemList[i]);
        }
        mAllItemList.Clear();

        GameObject itemGo = null;
        // The range is inclusive, so 2 and 4 build three cards. Positions, saved bases and
        // pointers are left unchanged.
        for (int i=leftNum; i<=rightNum; i++)
        {
            itemGo = CreateItem(mItemConfingArray.array[i]);
            if(itemGo)
            {
                mAllItemList.Add(itemGo);
            } 
        }
    }
    
    /// 客户端会调用的函数
    
    // 获取所有的Item
    public List<GameObject> GetAllItemList()
    {
        // Returns the live list itself, so callers see later recycling and should not change it.
        return mAllItemList;
    }

    // 滚动到某个关卡
    public void ShowGameObjectToScreenCenter(GameObject go, float moveTime = 0, float offsetPosX = 0, bool isAddCurrentPos = false, AutoMoveEndCallback callback = null)
    {
        if ( go == null )
        {
            return;
        }
        
        // Recorded before the move starts, so GetScreenMidItemGo reports the target at once.
        mScreenMidItemGo = go;

        // 把滑动栏滑动到中间成为最大倍率
        GameObjectInfo goInfo = go.GetComponent<GameObjectInfo>();
        if ( goInfo == null )
        {
            Debug.LogError("当前GameObject没有GameObjectInfo组件，请检查原因");
            return;
        }
        // Negating the card's base x puts the card at the layer's origin. The clamp keeps it
        // within the end cards, and offsetPosX is added after the clamp, so it can push past them.
        float toPosX = - goInfo.GetSavedLocalPos().x;
        toPosX = GetWillMovePosX(toPosX);
        toPosX += offsetPosX;
        PlayAllSceneAutoMoveAni(new Vector3(toPosX, 0, 0), moveTime, isAddCurrentPos, true, callback);
    }

    // 强制性的滚动到自动滚动推荐的关卡位置
    public void ShowAutoMoveAniStartItem(float moveTime = 0, AutoMoveEndCallback callback = null)
    {
        CheckIsInitItem();
        // Not using a move time gives an instant rebuild centered on the configured start card.
        ShowGameObjectToScreenCenterByNum(AutoMoveAniStartNum, moveTime, 0, false, callback);
    }

    // 强制性的滚动到自动滚动推荐的关卡位置
    public void ShowAutoMoveAniEndItem(float moveTime = 0, AutoMoveEndCallback callback = null)
    {
        CheckIsInitItem();
        ShowGameObjectToScreenCenterByNum(AutoMoveAniEndNum, moveTime, 0, false, callback);
    }

    // 第一次进入时的动画播放
    public void ShowAutoMoveAniWithFirstShowAni(AutoMoveEndCallback callback = null)
    {
        CheckIsInitItem();

        // Runs in two halves of ShowAutoMoveAniTime. After 0.1 s it glides to the reverse card,
        // then after another half plus 0.01 s it glides to the end card, whose move runs the
        // callback. With 1 s, the total is about 1.11 s.
        float everyAniTime = ShowAutoMoveAniTime * 0.5f;
        var seq = DOTween.Sequence();
        seq.AppendInterval(0.1f);
        seq.AppendCallback(() => {
            ShowGameObjectToScreenCenterByNum(AutoMoveAniReverseNum, everyAniTime);
        });
        seq.AppendInterval(everyAniTime + 0.01f);// 增加一个微小时间的延迟
        seq.AppendCallback(() => {
            ShowGameObjectToScreenCenterByNum(AutoMoveAniEndNum, everyAniTime, 0, false, callback);
        });
        // Tagged so that a touch begin or StopAutoMoveAni cancels the remaining steps.
        seq.SetTarget(mDoTweenAniTargetString);
    }

    // 滚动到地图最左边的位置
    public void ShowMapLeftPos(float moveTime = 0, AutoMoveEndCallback callback = null)
    {
        CheckIsInitItem();
        // The config index is 0-based and the method takes 1-based numbers.
        ShowGameObjectToScreenCenterByNum(mLeftmostItemConfigNum + 1, moveTime, 0, false, callback);
    }

    // 滚动到地图最右边的位置
    public void ShowMapRightPos(float moveTime = 0, AutoMoveEndCallback callback = null)
    {
        CheckIsInitItem();
        // Targets the current right-end config, which in loop mode is not necessarily the last
        // config in the array.
        ShowGameObjectToScreenCenterByNum(mRightmostItemConfigNum + 1, moveTime, 0, false, callback);
    }

    // 强制性的滚动到推荐的关卡位置
    public void ShowGameObjectToScreenCenterByName(string itemName, float moveTime = 0, float offsetPosX = 0, bool isAddCurrentPos = false, AutoMoveEndCallback callback = null)
    {
        CheckIsInitItem();
        
        int showNum = 0;
        // Linear search for the first config with this exact key. If none matches, showNum stays 0
        // and the call does nothing.
        for (int i = 0; i < mItemConfingArray.array.Length; i++)
        {
            if (mItemConfingArray.array[i].key == itemName)
            {
                showNum = i + 1;
                break;
            }
        }
        ShowGameObjectToScreenCenterByNum(showNum, moveTime, offsetPosX, isAddCurrentPos, callback);
    }

    // 暂停自动滚动
    public void StopAutoMoveAni()
    {
        // Kills the tagged delay sequences as well as the layer tweens. mIsMomentumAni and
        // mIsSpringbackAni are left as they are.
        DG.Tweening.DOTween.Kill(mDoTweenAniTargetString, false);
        mItemLayerGo.transform.DOKill(false);
    }

    // 订阅Item的单击事件
    public void SetItemOnSingleClickCallback(SelectScrollTouchEventCallback callback)
    {
        // Each setter replaces the previous callback; passing null turns that hook off.
        mItemOnSingleClickCallback = callback;
    }

    // 订阅滚动条TouchBegin事件
    public void SetItemOnTouchBeginCallback(SelectScrollTouchEventCallback callback)
    {
        mItemOnTouchBeginCallback = callback;
    }

    // 订阅滚动条的TouchMoving事件
    public void SetItemOnMovingCallback(SelectScrollTouchEventCallback callback)
    {
        mItemOnMovingCallback = callback;
    }
    
    // 订阅滚动条的TouchEnd事件
    public void SetItemOnTouchEndCallback(SelectScrollTouchEventCallback callback)
    {
        mItemOnTouchEndCallback = callback;
    }

    public void SetIsUpdateItemSize(bool isUpdate)
    {
        // When false, cards keep their last nudged position and scale, and mScreenMidItemGo is no
        // longer updated by position.
        mIsUpdateItemSize = isUpdate;
    }
    
    public void SetIsUpdateCheckIsNoTouch(bool isUpdate)
    {
        // When false, the idle timer stops counting and no hint animation starts by itself.
        mIsUpdateCheckIsNoTouch = isUpdate;
    }

    public GameObject GetScreenMidItemGo()
    {
        // May be null after a touch begin until a release finishes or UpdateItemSize finds a card
        // near world x zero.
        return mScreenMidItemGo;
    }

    public void SetPlayItemSkAniCallback(SelectScrollTouchEventCallback callback)
    {
        mPlayItemThingAniCallback = callback;
    }
    
    public void SetPlaySoundEffectCallback(Action<string> callback)
    {
        // Stored for PlaySoundEffect, which forwards sound keys only when a callback is set.
        mPlaySoundEffectCallback = callback;
    }
}
