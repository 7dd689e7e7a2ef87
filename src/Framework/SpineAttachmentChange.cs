/*
 * Gives one skeleton a new texture for the named attachment in each slot, through copied
 * attachments that carry new materials.
 */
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
        // 只替换这个骨骼的附件：复制一份放进它自己的皮肤，共用的SkeletonData不变
        for (int i = 0; i < skeleton.Data.slots.Count; i++)
        {
            Attachment attachment = skeleton.GetAttachment(i, attachmentName);
            if (attachment is IHasRendererObject)
            {
                if (skeleton.Skin == null)
                {
                    skeleton.Skin = new Skin(gameObject.name);
                }
                Attachment copy = attachment.Copy();
                // Each call creates a new material for each matching slot, based on the renderer's
                // shared material when it has one, so the shared material keeps its own texture.
                Material material = renderer.sharedMaterial != null ? new Material(renderer.sharedMaterial) : new Material();
                material.mainTexture = texture;
                ((IHasRendererObject)copy).RendererObject = material;
                skeleton.Skin.SetAttachment(i, attachmentName, copy);
            }
        }
    }
}
