using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 这个脚本是用在主界面中的item上.
/// 用来存储一些item的配置.
/// 存储的配置将会被主界面中滚动列表进行利用.
/// </summary>
public class MainSceneItemConfig : MonoBehaviour
{
    /// <summary>
    /// item的配置.
    /// </summary>
    public DynamicSelectScroll.ItemConfig itemConfig = null;

    /// <summary>
    /// The scrolling list reads itemConfig from this component; Start does nothing.
    /// </summary>
    void Start()
    {
    }
}
