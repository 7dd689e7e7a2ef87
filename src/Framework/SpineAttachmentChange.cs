using Spine;
using UnityEngine;

// 动态替换Spine中某个附件的纹理
public class SpineAttachmentChange : MonoBehaviour
{
    public void ChangeTexture(Skeleton skeleton, MeshRenderer renderer, string attachmentName, Texture2D texture)
    {
        if (texture == null)
        {
            return;
        }
        for (int i = 0; i < skeleton.Data.slots.Count; i++)
        {
            IHasRendererObject attachment = skeleton.Skin.GetAttachment(i, attachmentName) as IHasRendererObject;
            if (attachment != null)
            {
                Material material = renderer.sharedMaterial != null ? new Material(renderer.sharedMaterial) : new Material();
                material.mainTexture = texture;
                attachment.RendererObject = material;
            }
        }
    }
}
