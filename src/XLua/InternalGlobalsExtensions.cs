/*
 * Builds a table that maps receiver types to the static methods taking that type as their first
 * parameter. It then stores that table, along with two array-access callbacks, in static fields
 * inherited from InternalGlobals. Each method is chosen by converting its method group to a
 * private delegate type whose parameter list selects exactly one overload, then reading that
 * delegate's Method property, so the table holds MethodInfo objects without any lookup by name
 * string. The static constructor is the only executable code: each section fills one list, adds it
 * under one key type, and the finished dictionary is assigned only after every section has run.
 */
namespace XLua
{
	/// <summary>
	/// Derives from InternalGlobals so that its static constructor can write that class's static
	/// fields directly. It declares no instance members; all of its behaviour lives in the static
	/// constructor.
	/// </summary>
	internal class InternalGlobalsExtensions : InternalGlobals
	{
		/// <summary>
		/// Each of these delegate types exists only so that a method group can be converted to it.
		/// Overload resolution against the delegate's parameter list, with a compatible return
		/// type, picks one method. That is how overloaded names such as DOFade, DOColor and
		/// SetOptions resolve to a single MethodInfo. Several types share a signature, for example
		/// __GEN_DELEGATE0, __GEN_DELEGATE3 and __GEN_DELEGATE51. Any one of them would fit; each
		/// use simply names its own.
		/// </summary>
		private delegate UnityEngine.Texture2D[] __GEN_DELEGATE0(System.Collections.Generic.List<UnityEngine.Object> list);

		private delegate UnityEngine.Transform __GEN_DELEGATE1(string path);

		private delegate DG.Tweening.Core.TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, DG.Tweening.Plugins.Options.VectorOptions> __GEN_DELEGATE10(UnityEngine.UI.Outline target, UnityEngine.Vector2 endValue, float duration);

		private delegate DG.Tweening.Core.TweenerCore<float, float, DG.Tweening.Plugins.Options.FloatOptions> __GEN_DELEGATE11(UnityEngine.AudioSource target, float endValue, float duration);

		/// <summary>
		/// Same shape as __GEN_DELEGATE11, but it is used with DOPitch rather than DOFade.
		/// Identical delegate shapes do no harm, because only the method named at the conversion
		/// ends up in the table.
		/// </summary>
		private delegate DG.Tweening.Core.TweenerCore<float, float, DG.Tweening.Plugins.Options.FloatOptions> __GEN_DELEGATE12(UnityEngine.AudioSource target, float endValue, float duration);

		private delegate DG.Tweening.Core.TweenerCore<float, float, DG.Tweening.Plugins.Options.FloatOptions> __GEN_DELEGATE13(UnityEngine.Audio.AudioMixer target, string floatName, float endValue, float duration);

		/// <summary>
		/// __GEN_DELEGATE14 and __GEN_DELEGATE15 differ only in the name of their bool parameter.
		/// Delegate compatibility ignores parameter names, so the method named at each use is what
		/// tells DOComplete and DOKill apart.
		/// </summary>
		private delegate int __GEN_DELEGATE14(UnityEngine.Audio.AudioMixer target, bool withCallbacks);

		private delegate int __GEN_DELEGATE15(UnityEngine.Audio.AudioMixer target, bool complete);

		private delegate int __GEN_DELEGATE16(UnityEngine.Audio.AudioMixer target);

		private delegate int __GEN_DELEGATE17(UnityEngine.Audio.AudioMixer target, float to, bool andPlay);

		private delegate int __GEN_DELEGATE18(UnityEngine.Audio.AudioMixer target);

		private delegate int __GEN_DELEGATE19(UnityEngine.Audio.AudioMixer target);

		private delegate UnityEngine.Rect __GEN_DELEGATE2(UnityEngine.Texture tex, float width, float height, float scale, bool isRotate);

		private delegate int __GEN_DELEGATE20(UnityEngine.Audio.AudioMixer target);

		private delegate int __GEN_DELEGATE21(UnityEngine.Audio.AudioMixer target);

		private delegate int __GEN_DELEGATE22(UnityEngine.Audio.AudioMixer target);

		private delegate int __GEN_DELEGATE23(UnityEngine.Audio.AudioMixer target);

		private delegate int __GEN_DELEGATE24(UnityEngine.Audio.AudioMixer target);

		private delegate int __GEN_DELEGATE25(UnityEngine.Audio.AudioMixer target);

		private delegate DG.Tweening.Core.TweenerCore<UnityEngine.Color, UnityEngine.Color, DG.Tweening.Plugins.Options.ColorOptions> __GEN_DELEGATE26(UnityEngine.Light target, UnityEngine.Color endValue, float duration);

		private delegate DG.Tweening.Core.TweenerCore<float, float, DG.Tweening.Plugins.Options.FloatOptions> __GEN_DELEGATE27(UnityEngine.Light target, float endValue, float duration);

		private delegate DG.Tweening.Core.TweenerCore<float, float, DG.Tweening.Plugins.Options.FloatOptions> __GEN_DELEGATE28(UnityEngine.Light target, float endValue, float duration);

		private delegate DG.Tweening.Tweener __GEN_DELEGATE29(UnityEngine.LineRenderer target, DG.Tweening.Color2 startValue, DG.Tweening.Color2 endValue, float duration);

		private delegate UnityEngine.Texture2D[] __GEN_DELEGATE3(System.Collections.Generic.List<UnityEngine.Object> list);

		private delegate DG.Tweening.Tweener __GEN_DELEGATE30(UnityEngine.Light target, UnityEngine.Color endValue, float duration);

		/// <summary>
		/// The first parameter here is itself a tweener. The method it selects therefore extends a
		/// tween object of that exact closed generic type, not a component or scene object.
		/// </summary>
		private delegate DG.Tweening.Core.TweenerCore<UnityEngine.Color, UnityEngine.Color, DG.Tweening.Plugins.Options.ColorOptions> __GEN_DELEGATE31(DG.Tweening.Core.TweenerCore<UnityEngine.Color, UnityEngine.Color, DG.Tweening.Plugins.Options.ColorOptions> t, float fromAlphaValue, bool setImmediately, bool isRelative);

		private delegate DG.Tweening.Tweener __GEN_DELEGATE32(DG.Tweening.Core.TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, DG.Tweening.Plugins.Options.VectorOptions> t, bool snapping);

		private delegate DG.Tweening.Tweener __GEN_DELEGATE33(DG.Tweening.Core.TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, DG.Tweening.Plugins.Options.VectorOptions> t, DG.Tweening.AxisConstraint axisConstraint, bool snapping);

		private delegate DG.Tweening.Tweener __GEN_DELEGATE34(DG.Tweening.Core.TweenerCore<UnityEngine.Vector4, UnityEngine.Vector4, DG.Tweening.Plugins.Options.VectorOptions> t, bool snapping);

		private delegate DG.Tweening.Tweener __GEN_DELEGATE35(DG.Tweening.Core.TweenerCore<UnityEngine.Vector4, UnityEngine.Vector4, DG.Tweening.Plugins.Options.VectorOptions> t, DG.Tweening.AxisConstraint axisConstraint, bool snapping);

		private delegate DG.Tweening.Tweener __GEN_DELEGATE36(DG.Tweening.Core.TweenerCore<UnityEngine.Quaternion, UnityEngine.Vector3, DG.Tweening.Plugins.Options.QuaternionOptions> t, bool useShortest360Route);

		private delegate DG.Tweening.Tweener __GEN_DELEGATE37(DG.Tweening.Core.TweenerCore<UnityEngine.Color, UnityEngine.Color, DG.Tweening.Plugins.Options.ColorOptions> t, bool alphaOnly);

		private delegate DG.Tweening.Tweener __GEN_DELEGATE38(DG.Tweening.Core.TweenerCore<UnityEngine.Rect, UnityEngine.Rect, DG.Tweening.Plugins.Options.RectOptions> t, bool snapping);

		private delegate DG.Tweening.Tweener __GEN_DELEGATE39(DG.Tweening.Core.TweenerCore<string, string, DG.Tweening.Plugins.Options.StringOptions> t, bool richTextEnabled, DG.Tweening.ScrambleMode scrambleMode, string scrambleChars);

		private delegate DG.Tweening.Core.TweenerCore<float, float, DG.Tweening.Plugins.Options.FloatOptions> __GEN_DELEGATE4(UnityEngine.CanvasGroup target, float endValue, float duration);

		private delegate DG.Tweening.Tweener __GEN_DELEGATE40(DG.Tweening.Core.TweenerCore<UnityEngine.Vector3, UnityEngine.Vector3[], DG.Tweening.Plugins.Options.Vector3ArrayOptions> t, bool snapping);

		private delegate DG.Tweening.Tweener __GEN_DELEGATE41(DG.Tweening.Core.TweenerCore<UnityEngine.Vector3, UnityEngine.Vector3[], DG.Tweening.Plugins.Options.Vector3ArrayOptions> t, DG.Tweening.AxisConstraint axisConstraint, bool snapping);

		private delegate bool __GEN_DELEGATE42(Spine.VertexAttachment va);

		private delegate bool __GEN_DELEGATE43(Spine.Attachment a);

		private delegate bool __GEN_DELEGATE44(Spine.TransformMode mode);

		private delegate bool __GEN_DELEGATE45(Spine.TransformMode mode);

		private delegate void __GEN_DELEGATE46(Spine.Animation animation, Spine.Skeleton skeleton, float time, bool loop);

		private delegate void __GEN_DELEGATE47(Spine.Animation animation, Spine.Skeleton skeleton);

		private delegate void __GEN_DELEGATE48(Spine.TrackEntry trackEntry);

		private delegate void __GEN_DELEGATE49(Spine.Skin skin, string slotName, Spine.SkeletonData skeletonData, System.Collections.Generic.List<string> results);

		private delegate DG.Tweening.Core.TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, DG.Tweening.Plugins.Options.VectorOptions> __GEN_DELEGATE5(UnityEngine.UI.LayoutElement target, UnityEngine.Vector2 endValue, float duration, bool snapping);

		private delegate void __GEN_DELEGATE50(Spine.Skin skin, string slotName, Spine.SkeletonData skeletonData, System.Collections.Generic.List<Spine.Attachment> results);

		private delegate UnityEngine.Texture2D[] __GEN_DELEGATE51(System.Collections.Generic.List<UnityEngine.Object> list);

		private delegate DG.Tweening.Core.TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, DG.Tweening.Plugins.Options.VectorOptions> __GEN_DELEGATE6(UnityEngine.UI.LayoutElement target, UnityEngine.Vector2 endValue, float duration, bool snapping);

		private delegate DG.Tweening.Core.TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, DG.Tweening.Plugins.Options.VectorOptions> __GEN_DELEGATE7(UnityEngine.UI.LayoutElement target, UnityEngine.Vector2 endValue, float duration, bool snapping);

		private delegate DG.Tweening.Core.TweenerCore<UnityEngine.Color, UnityEngine.Color, DG.Tweening.Plugins.Options.ColorOptions> __GEN_DELEGATE8(UnityEngine.UI.Outline target, UnityEngine.Color endValue, float duration);

		private delegate DG.Tweening.Core.TweenerCore<UnityEngine.Color, UnityEngine.Color, DG.Tweening.Plugins.Options.ColorOptions> __GEN_DELEGATE9(UnityEngine.UI.Outline target, float endValue, float duration);

		private static InternalGlobals.TryArrayGet tryArrayGet;

		private static InternalGlobals.TryArraySet tryArraySet;

		/// <summary>
		/// Runs at most once, when the runtime initializes this type. An exception anywhere in it
		/// surfaces as a TypeInitializationException, for instance a key passed twice to
		/// extensionMap.Add. After that, the type stays unusable for the rest of the application
		/// domain.
		/// </summary>
		static InternalGlobalsExtensions()
		{
			// One dictionary filled by every section below.
			System.Collections.Generic.Dictionary<System.Type, System.Collections.Generic.IEnumerable<System.Reflection.MethodInfo>> extensionMap = new System.Collections.Generic.Dictionary<System.Type, System.Collections.Generic.IEnumerable<System.Reflection.MethodInfo>>();

			// The key for this list is the closed generic List<UnityEngine.Object>. As a Type it
			// is not equal to typeof(List<Texture2D>) or to a list of any other element type.
			System.Collections.Generic.List<System.Reflection.MethodInfo> objectListMethods = new System.Collections.Generic.List<System.Reflection.MethodInfo>();

			// Converting a method group to a delegate produces a delegate whose Method property is
			// the MethodInfo of the wrapped static method. The delegate object itself is dropped
			// as soon as that property has been read.
			objectListMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE0(LBLibraryUnityContainerCore.ContainerCoreXLua.LuaBehaviour.LuaExtensions.ToTextureArray).Method);

			// Same signature as the previous entry, but declared on ContainerCoreMain.Extensions.
			// As a result, one receiver key carries ToTextureArray methods from different
			// declaring types.
			objectListMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE3(ContainerCoreMain.Extensions.ToTextureArray).Method);

			objectListMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE51(LBLibraryUnityContainerCore.ContainerCoreXLua.LuaBehaviour.LuaExtensions.ToTextureArray).Method);

			// Dictionary.Add, unlike the indexer, throws when the key is already present. Each
			// receiver type must therefore appear in exactly one section, and further methods for
			// a type belong in its existing list.
			extensionMap.Add(typeof(System.Collections.Generic.List<UnityEngine.Object>), objectListMethods);

			System.Collections.Generic.List<System.Reflection.MethodInfo> stringMethods = new System.Collections.Generic.List<System.Reflection.MethodInfo>();
			// FindByHierarchyPath takes a string path and returns a Transform. Because its first
			// parameter is a string, it is filed under typeof(string).
			stringMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE1(ContainerCoreMain.Extensions.FindByHierarchyPath).Method);
			extensionMap.Add(typeof(string), stringMethods);

			System.Collections.Generic.List<System.Reflection.MethodInfo> textureMethods = new System.Collections.Generic.List<System.Reflection.MethodInfo>();
			// Keyed by UnityEngine.Texture, the declared first parameter. The trailing width,
			// height, scale and isRotate arguments play no part in where the method is filed.
			textureMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE2(ContainerCoreMain.Extensions.BestFit).Method);
			extensionMap.Add(typeof(UnityEngine.Texture), textureMethods);

			// DOFade also appears later for Outline and AudioSource. Only the CanvasGroup first
			// parameter of __GEN_DELEGATE4 binds this entry to the CanvasGroup overload.
			System.Collections.Generic.List<System.Reflection.MethodInfo> canvasGroupMethods = new System.Collections.Generic.List<System.Reflection.MethodInfo>();
			canvasGroupMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE4(DG.Tweening.DOTweenModuleUI.DOFade).Method);
			extensionMap.Add(typeof(UnityEngine.CanvasGroup), canvasGroupMethods);

			// DOFlexibleSize, DOMinSize and DOPreferredSize share one parameter list
			// (LayoutElement, Vector2, float, bool). The three delegate types therefore do not
			// choose between them; the method name at each use does.
			System.Collections.Generic.List<System.Reflection.MethodInfo> layoutElementMethods = new System.Collections.Generic.List<System.Reflection.MethodInfo>();

			layoutElementMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE5(DG.Tweening.DOTweenModuleUI.DOFlexibleSize).Method);

			layoutElementMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE6(DG.Tweening.DOTweenModuleUI.DOMinSize).Method);

			layoutElementMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE7(DG.Tweening.DOTweenModuleUI.DOPreferredSize).Method);
			extensionMap.Add(typeof(UnityEngine.UI.LayoutElement), layoutElementMethods);

			// Outline gets three tweens from one class. __GEN_DELEGATE8 takes a Color end value
			// and __GEN_DELEGATE9 takes a float, which separates DOColor from DOFade. DOScale
			// takes a Vector2, and its result has the Vector2 tweener type used as a key further
			// down.
			System.Collections.Generic.List<System.Reflection.MethodInfo> outlineMethods = new System.Collections.Generic.List<System.Reflection.MethodInfo>();
			outlineMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE8(DG.Tweening.DOTweenModuleUI.DOColor).Method);

			outlineMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE9(DG.Tweening.DOTweenModuleUI.DOFade).Method);

			outlineMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE10(DG.Tweening.DOTweenModuleUI.DOScale).Method);
			extensionMap.Add(typeof(UnityEngine.UI.Outline), outlineMethods);

			// AudioSource's DOFade and DOPitch have the same shape (target, float, float). They
			// are told apart only by name.
			System.Collections.Generic.List<System.Reflection.MethodInfo> audioSourceMethods = new System.Collections.Generic.List<System.Reflection.MethodInfo>();
			audioSourceMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE11(DG.Tweening.DOTweenModuleAudio.DOFade).Method);
			audioSourceMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE12(DG.Tweening.DOTweenModuleAudio.DOPitch).Method);
			extensionMap.Add(typeof(UnityEngine.AudioSource), audioSourceMethods);

			// This list has thirteen entries, from __GEN_DELEGATE13 to __GEN_DELEGATE25. Only
			// DOSetFloat returns a tweener; the other twelve are declared to return int.
			// DOSetFloat carries an extra string floatName argument, and that argument does not
			// affect the key.
			System.Collections.Generic.List<System.Reflection.MethodInfo> audioMixerMethods = new System.Collections.Generic.List<System.Reflection.MethodInfo>();

			audioMixerMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE13(DG.Tweening.DOTweenModuleAudio.DOSetFloat).Method);

			audioMixerMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE14(DG.Tweening.DOTweenModuleAudio.DOComplete).Method);

			audioMixerMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE15(DG.Tweening.DOTweenModuleAudio.DOKill).Method);

			audioMixerMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE16(DG.Tweening.DOTweenModuleAudio.DOFlip).Method);

			// DOGoto is the only int-returning entry that takes a float, together with a bool
			// andPlay. Its delegate type is distinct from the single-parameter ones that follow.
			audioMixerMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE17(DG.Tweening.DOTweenModuleAudio.DOGoto).Method);

			audioMixerMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE18(DG.Tweening.DOTweenModuleAudio.DOPause).Method);

			audioMixerMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE19(DG.Tweening.DOTweenModuleAudio.DOPlay).Method);

			audioMixerMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE20(DG.Tweening.DOTweenModuleAudio.DOPlayBackwards).Method);

			audioMixerMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE21(DG.Tweening.DOTweenModuleAudio.DOPlayForward).Method);

			audioMixerMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE22(DG.Tweening.DOTweenModuleAudio.DORestart).Method);

			audioMixerMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE23(DG.Tweening.DOTweenModuleAudio.DORewind).Method);

			audioMixerMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE24(DG.Tweening.DOTweenModuleAudio.DOSmoothRewind).Method);

			audioMixerMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE25(DG.Tweening.DOTweenModuleAudio.DOTogglePause).Method);
			extensionMap.Add(typeof(UnityEngine.Audio.AudioMixer), audioMixerMethods);

			// Return types differ within this list. DOColor and the other two TweenerCore
			// shortcuts return closed generic tweener types, and DOColor's is the key of the color
			// tweener list below. DOBlendableColor returns the less specific Tweener.
			System.Collections.Generic.List<System.Reflection.MethodInfo> lightMethods = new System.Collections.Generic.List<System.Reflection.MethodInfo>();
			lightMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE26(DG.Tweening.ShortcutExtensions.DOColor).Method);
			lightMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE27(DG.Tweening.ShortcutExtensions.DOIntensity).Method);
			lightMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE28(DG.Tweening.ShortcutExtensions.DOShadowStrength).Method);

			lightMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE30(DG.Tweening.ShortcutExtensions.DOBlendableColor).Method);
			extensionMap.Add(typeof(UnityEngine.Light), lightMethods);

			// This DOColor overload takes a start and an end Color2, while the Light overload
			// takes a single Color. The differing first parameter, LineRenderer, is enough on its
			// own to file it under a separate key.
			System.Collections.Generic.List<System.Reflection.MethodInfo> lineRendererMethods = new System.Collections.Generic.List<System.Reflection.MethodInfo>();
			lineRendererMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE29(DG.Tweening.ShortcutExtensions.DOColor).Method);
			extensionMap.Add(typeof(UnityEngine.LineRenderer), lineRendererMethods);

			// Keyed by the tween type itself. The declared return type of DOColor for Light and
			// for Outline is exactly this closed generic, so those results match this key.
			System.Collections.Generic.List<System.Reflection.MethodInfo> colorTweenerMethods = new System.Collections.Generic.List<System.Reflection.MethodInfo>();
			// The float fromAlphaValue followed by two bools selects the From overload with that
			// parameter tail for color tweens.
			colorTweenerMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE31(DG.Tweening.TweenSettingsExtensions.From).Method);

			colorTweenerMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE37(DG.Tweening.TweenSettingsExtensions.SetOptions).Method);
			extensionMap.Add(typeof(DG.Tweening.Core.TweenerCore<UnityEngine.Color, UnityEngine.Color, DG.Tweening.Plugins.Options.ColorOptions>), colorTweenerMethods);

			// Two SetOptions overloads for the Vector2 tweener. __GEN_DELEGATE32 takes only
			// snapping, while __GEN_DELEGATE33 adds an AxisConstraint before it, and that extra
			// parameter is what tells the two apart.
			System.Collections.Generic.List<System.Reflection.MethodInfo> vector2TweenerMethods = new System.Collections.Generic.List<System.Reflection.MethodInfo>();
			vector2TweenerMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE32(DG.Tweening.TweenSettingsExtensions.SetOptions).Method);

			vector2TweenerMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE33(DG.Tweening.TweenSettingsExtensions.SetOptions).Method);
			extensionMap.Add(typeof(DG.Tweening.Core.TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, DG.Tweening.Plugins.Options.VectorOptions>), vector2TweenerMethods);

			// The same two-overload pattern as for Vector2, this time keyed by the Vector4 tweener
			// type. Snapping alone versus AxisConstraint plus snapping separates the two entries.
			System.Collections.Generic.List<System.Reflection.MethodInfo> vector4TweenerMethods = new System.Collections.Generic.List<System.Reflection.MethodInfo>();
			vector4TweenerMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE34(DG.Tweening.TweenSettingsExtensions.SetOptions).Method);

			vector4TweenerMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE35(DG.Tweening.TweenSettingsExtensions.SetOptions).Method);
			extensionMap.Add(typeof(DG.Tweening.Core.TweenerCore<UnityEngine.Vector4, UnityEngine.Vector4, DG.Tweening.Plugins.Options.VectorOptions>), vector4TweenerMethods);

			// The first two type arguments of this key differ: Quaternion first, then Vector3. The
			// key must be written in that order, because swapping them names a different Type.
			System.Collections.Generic.List<System.Reflection.MethodInfo> quaternionTweenerMethods = new System.Collections.Generic.List<System.Reflection.MethodInfo>();
			quaternionTweenerMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE36(DG.Tweening.TweenSettingsExtensions.SetOptions).Method);
			extensionMap.Add(typeof(DG.Tweening.Core.TweenerCore<UnityEngine.Quaternion, UnityEngine.Vector3, DG.Tweening.Plugins.Options.QuaternionOptions>), quaternionTweenerMethods);

			System.Collections.Generic.List<System.Reflection.MethodInfo> rectTweenerMethods = new System.Collections.Generic.List<System.Reflection.MethodInfo>();
			rectTweenerMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE38(DG.Tweening.TweenSettingsExtensions.SetOptions).Method);
			extensionMap.Add(typeof(DG.Tweening.Core.TweenerCore<UnityEngine.Rect, UnityEngine.Rect, DG.Tweening.Plugins.Options.RectOptions>), rectTweenerMethods);

			// The bool, ScrambleMode and string scrambleChars are arguments of the selected
			// SetOptions. The key is only the string tweener type that forms the first parameter.
			System.Collections.Generic.List<System.Reflection.MethodInfo> stringTweenerMethods = new System.Collections.Generic.List<System.Reflection.MethodInfo>();
			stringTweenerMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE39(DG.Tweening.TweenSettingsExtensions.SetOptions).Method);
			extensionMap.Add(typeof(DG.Tweening.Core.TweenerCore<string, string, DG.Tweening.Plugins.Options.StringOptions>), stringTweenerMethods);

			// The second type argument is Vector3[]. That makes this key distinct from any
			// TweenerCore whose first two arguments are both Vector3.
			System.Collections.Generic.List<System.Reflection.MethodInfo> vector3ArrayTweenerMethods = new System.Collections.Generic.List<System.Reflection.MethodInfo>();

			vector3ArrayTweenerMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE40(DG.Tweening.TweenSettingsExtensions.SetOptions).Method);

			vector3ArrayTweenerMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE41(DG.Tweening.TweenSettingsExtensions.SetOptions).Method);
			extensionMap.Add(typeof(DG.Tweening.Core.TweenerCore<UnityEngine.Vector3, UnityEngine.Vector3[], DG.Tweening.Plugins.Options.Vector3ArrayOptions>), vector3ArrayTweenerMethods);

			// From here on the methods come from Spine.SkeletonExtensions and are filed under
			// their declared first parameter. VertexAttachment and Attachment get separate keys,
			// because dictionary lookup compares Type objects for equality, not assignability.
			System.Collections.Generic.List<System.Reflection.MethodInfo> vertexAttachmentMethods = new System.Collections.Generic.List<System.Reflection.MethodInfo>();
			vertexAttachmentMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE42(Spine.SkeletonExtensions.IsWeighted).Method);
			extensionMap.Add(typeof(Spine.VertexAttachment), vertexAttachmentMethods);

			System.Collections.Generic.List<System.Reflection.MethodInfo> attachmentMethods = new System.Collections.Generic.List<System.Reflection.MethodInfo>();
			attachmentMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE43(Spine.SkeletonExtensions.IsRenderable).Method);
			extensionMap.Add(typeof(Spine.Attachment), attachmentMethods);

			// InheritsRotation and InheritsScale both take a TransformMode and return bool. Their
			// two delegate types have identical shapes, and only the method names differ.
			System.Collections.Generic.List<System.Reflection.MethodInfo> transformModeMethods = new System.Collections.Generic.List<System.Reflection.MethodInfo>();
			transformModeMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE44(Spine.SkeletonExtensions.InheritsRotation).Method);

			transformModeMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE45(Spine.SkeletonExtensions.InheritsScale).Method);
			extensionMap.Add(typeof(Spine.TransformMode), transformModeMethods);

			// PoseSkeleton and SetKeyedItemsToSetupPose both take a Skeleton as their second
			// argument. The key is still Animation, because that is their first parameter.
			System.Collections.Generic.List<System.Reflection.MethodInfo> animationMethods = new System.Collections.Generic.List<System.Reflection.MethodInfo>();

			animationMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE46(Spine.SkeletonExtensions.PoseSkeleton).Method);

			animationMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE47(Spine.SkeletonExtensions.SetKeyedItemsToSetupPose).Method);
			extensionMap.Add(typeof(Spine.Animation), animationMethods);

			System.Collections.Generic.List<System.Reflection.MethodInfo> trackEntryMethods = new System.Collections.Generic.List<System.Reflection.MethodInfo>();
			// A single void method taking only the TrackEntry, filed under that type.
			trackEntryMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE48(Spine.SkeletonExtensions.AllowImmediateQueue).Method);
			extensionMap.Add(typeof(Spine.TrackEntry), trackEntryMethods);

			// FindNamesForSlot and FindAttachmentsForSlot each take a caller-supplied results
			// list, List<string> in one case and List<Attachment> in the other. That list's
			// element type is the only difference between __GEN_DELEGATE49 and __GEN_DELEGATE50.
			System.Collections.Generic.List<System.Reflection.MethodInfo> skinMethods = new System.Collections.Generic.List<System.Reflection.MethodInfo>();

			skinMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE49(Spine.SkeletonExtensions.FindNamesForSlot).Method);

			skinMethods.Add(new InternalGlobalsExtensions.__GEN_DELEGATE50(Spine.SkeletonExtensions.FindAttachmentsForSlot).Method);
			extensionMap.Add(typeof(Spine.Skin), skinMethods);
			// The map is stored only after every list has been added, so this constructor never
			// exposes a partly built dictionary through InternalGlobals.extensionMethodMap.
			// Whatever the field held before is replaced, not merged.
			InternalGlobals.extensionMethodMap = extensionMap;
			// A method group can only be assigned to a delegate-typed field. The signatures of
			// StaticLuaCallbacks.__tryArrayGet and __tryArraySet must therefore stay compatible
			// with the types of genTryArrayGetPtr and genTryArraySetPtr, or these lines stop
			// compiling.
			InternalGlobals.genTryArrayGetPtr = StaticLuaCallbacks.__tryArrayGet;
			InternalGlobals.genTryArraySetPtr = StaticLuaCallbacks.__tryArraySet;
		}
	}
}
