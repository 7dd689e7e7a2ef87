/*
 * Builds and drives a 2D physics kite hanging from a chain of rope segments. Start looks up the
 * kite, rope parent and weight children by name, can rebuild the rope from a prefab, and then sets
 * every rigidbody except the weight to Static, so the rig starts frozen.
 * SetEnabledWithAllRigidbody(true) has to run before PlayAddForce impulses can move the kite,
 * because Unity ignores forces on static bodies.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using AssetBundleBrowser.AssetBundlePacker;
using ContainerCore;

public class KiteAndRope : MonoBehaviour {
    #region 参数
    [CustomerAttribute("是否使用编辑器自动生成绳子", "", false, false)]
    public bool IsUseEditorInitRope;
	private GameObject mThisGo;//当前对象
	private GameObject mKiteGo;//风筝
	private GameObject mRopeAllGo;//绳子
	private GameObject mWeightGo;//泥巴
    [CustomerAttribute("绳子链条的数量", "", false, false)]
    public int RopeChainCount = 40;
    private List<GameObject> mRopeChainList = new List<GameObject>();//绳子数据集合
    /// <summary>
    /// AddForce tags its looping sequence with this id, so PlayAddForce can stop that periodic push
    /// before it applies its own impulse.
    /// </summary>
    private const string AddForceID = "KiteAndRope_AddForce";
    #endregion

    #region 初始化数据
    /// <summary>
    /// 初始化数据
    /// </summary>
    private void InitVariables() {
		//当前对象
		if ( !mThisGo ) {
			// Each reference is set only while it is still empty, so this method runs safely
			// twice: from Start and again from InitRopeWithEditor.
			mThisGo = gameObject;
		}
		//根据名称查找到风筝
		if ( !mKiteGo ) {
			mKiteGo = mThisGo.FindGameObjectByNameInAllChildren( "kite" );
		}
		//根据名称查找到绳子
		if ( !mRopeAllGo ) {
			mRopeAllGo = mThisGo.FindGameObjectByNameInAllChildren( "ropeAll" );
		}
		//根据名称查找到额外的道具
		if ( !mWeightGo ) {
			mWeightGo = mThisGo.FindGameObjectByNameInAllChildren( "weightGo" );
		}
        //资源初始化设置文件夹
        if (ResourcesManager.GAME_FOLDER == string.Empty) {
            ResourcesManager.SetGameFolderName("KidsShape");
        }
    }
    #endregion

    #region 增加力
    /// <summary>
    /// 增加力
    /// </summary>
    /// <param name="forece">Force.</param>
	public void PlayAddForce(Vector2 forece) {
		//停止增加力的动画播放
        DOTween.Kill( AddForceID, false );
		//往风筝增加力
		mKiteGo.GetComponent<Rigidbody2D>().AddRelativeForce( forece, ForceMode2D.Impulse );
	}
    /// <summary>
    /// Applies a (100, 50) relative force to the kite once, waits 10 seconds and repeats;
    /// SetLoops(-1) makes the loop endless until it is killed by AddForceID.
    /// </summary>
    private void AddForce() {
        DG.Tweening.Sequence mySequence = DOTween.Sequence();
        mySequence.AppendCallback( delegate() {
            mKiteGo.GetComponent<Rigidbody2D>().AddRelativeForce( new Vector2( 100, 50 ), ForceMode2D.Force );
        } );
        mySequence.AppendInterval( 10 );
        mySequence.SetLoops( -1 );
        mySequence.SetId(AddForceID);
    }
    #endregion

    #region 让所有刚体启用或者禁用
    /// <summary>
    /// 让所有刚体启用或者禁用
    /// </summary>
    /// <param name="isEnabled">If set to <c>true</c> is enabled.</param>
    public void SetEnabledWithAllRigidbody( bool isEnabled ) {
        // Includes this object's own rigidbodies, so the kite and the rope segments are all
        // switched together.
        Rigidbody2D[] tempRigidbody2Ds = mThisGo.GetComponentsInChildren<Rigidbody2D>();
        RigidbodyType2D tempType = RigidbodyType2D.Dynamic;
        if ( !isEnabled ) {
            //禁用
            tempType = RigidbodyType2D.Static;
        }
        for ( int i = 0; i < tempRigidbody2Ds.Length; i++ ) {
            Rigidbody2D tempRigidbody2D = tempRigidbody2Ds[i];
            // The weight is matched by name and keeps whatever body type it already has.
            if ( tempRigidbody2D.gameObject.name != "weightGo" ) {
                //沾黏泥巴的道具除外
                tempRigidbody2D.bodyType = tempType;
            }
        }
    }
    #endregion

    #region 生命周期函数
    /// <summary>
    /// 初始化执行数据,可以理解为数据的初始化
    /// </summary>
    void Start () {
		InitVariables();
		if ( IsUseEditorInitRope ) {
			InitRopeWithEditor();
		}
		SetEnabledWithAllRigidbody(false);
	}
    #endregion

    #region 编辑器初始化
    /// <summary>
    /// 初始化绳子
    /// </summary>
    private void InitRopeWithEditor() {
        InitVariables();
        // A rope that is already long enough is kept. Any shorter rope is destroyed and rebuilt in
        // full, so with RopeChainCount 40 and 25 existing children, all 25 are removed and 40 are
        // created.
        if (mRopeAllGo.transform.GetChildCount() >= RopeChainCount) {
            return;
        }
        if (mRopeAllGo.transform.GetChildCount() != RopeChainCount) {
            for (int i = mRopeAllGo.transform.GetChildCount() - 1; i >= 0; i--) {
                DestroyImmediate(mRopeAllGo.transform.GetChild(i).gameObject);
            }
        }
        mRopeChainList.Clear();
        Vector3 beginPos = Vector3.zero;
        GameObject lastRope = null;
        for (int i = 0; i < RopeChainCount; i++) {
            GameObject ropeItem = (GameObject)Instantiate(ResourcesManager.LoadByRelativePath("Contents/p003_match/prefab/rope.prefab"), mRopeAllGo.transform);
            // Produces names like rope001 to rope040.
            ropeItem.name = string.Format("rope{0:D3}",i + 1);
            // Each segment sits half its own height below the one before it. With a height of 20,
            // segment i is placed at y = -10 * i.
            float distance = ropeItem.GetComponent<RectTransform>().sizeDelta.y * 0.5f * i;
            ropeItem.transform.localPosition = beginPos + new Vector3(0,-distance, 0);
            ropeItem.transform.localScale = Vector3.one;
            mRopeChainList.Add(ropeItem);
            // The first segment hinges to the rope parent. Every later segment hinges to the
            // segment before it. When a weight exists, the last segment also becomes the weight's
            // DistanceJoint2D anchor.
            if ( i == 0 && mRopeAllGo ) {
                ropeItem.GetComponent<HingeJoint2D>().connectedBody = mRopeAllGo.GetComponent<Rigidbody2D>();
            } else if ( i == RopeChainCount - 1 && mWeightGo ) {
                lastRope = mRopeChainList[i - 1];
                ropeItem.GetComponent<HingeJoint2D>().connectedBody = lastRope.GetComponent<Rigidbody2D>();
                mWeightGo.GetComponent<DistanceJoint2D>().connectedBody = ropeItem.GetComponent<Rigidbody2D>();
            } else {
                lastRope = mRopeChainList[i - 1];
                ropeItem.GetComponent<HingeJoint2D>().connectedBody = lastRope.GetComponent<Rigidbody2D>();
            }
        }
    }
    #endregion
}
