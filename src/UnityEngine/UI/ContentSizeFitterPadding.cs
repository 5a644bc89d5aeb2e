/*
 * Sizes its own RectTransform on each axis to the content's min or preferred size when the layout
 * system asks. It marks the layout for rebuild when enabled, disabled or resized.
 * SetLayoutHorizontal clears the driven-property tracker before fitting axis 0, and
 * SetLayoutVertical then adds axis 1, so after each pass the tracker holds only the fitted axes.
 * In PreferredSize mode, that axis's padding is added to the preferred size and the world y
 * position is set to the top padding.
 */
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// A ContentSizeFitter variant that adds the axis's padding to the preferred size and pins the y
	/// position to the top padding.
	/// </summary>
	[AddComponentMenu("Layout/Content Size Fitter Padding", 141), ExecuteInEditMode, RequireComponent(typeof(RectTransform))]
	/// <summary>
	/// Resizes 'Rect Tramsform' to fit the size of its content.
	/// </summary>
	public class ContentSizeFitterPadding : UIBehaviour, ILayoutSelfController, ILayoutController
	{
	    /// <summary>
	    /// Used only in PreferredSize mode: left plus right widens, bottom plus top heightens, and
	    /// top also sets the y position.
	    /// </summary>
	    [SerializeField] public RectOffset padding;
	    public enum FitMode
	    {
	        Unconstrained,
	        MinSize,
	        PreferredSize
	    }

	    [SerializeField] protected FitMode m_HorizontalFit = FitMode.Unconstrained;

	    [SerializeField] protected FitMode m_VerticalFit = FitMode.Unconstrained;

	    [NonSerialized] private RectTransform m_Rect;

	    private DrivenRectTransformTracker m_Tracker;

	    protected ContentSizeFitterPadding()
	    {
	    }

	    public FitMode horizontalFit { get { return m_HorizontalFit; } }

	    public FitMode verticalFit { get { return m_VerticalFit; } }

	    private RectTransform rectTransform
	    {
	        get
	        {
	            // The rect is cached on first access; later code reads m_Rect directly, which is
	            // valid because the property is read earlier in the same call.
	            if (m_Rect == null)
	                m_Rect = GetComponent<RectTransform>();
	            return m_Rect;
	        }
	    }

	    protected override void OnEnable()
	    {
	        base.OnEnable();
	        SetDirty();
	    }

	    protected override void OnDisable()
	    {
	        m_Tracker.Clear();
	        LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
	        base.OnDisable();
	    }

	    protected override void OnRectTransformDimensionsChange()
	    {
	        SetDirty();
	    }

	    private void HandleSelfFittingAlongAxis(int axis)
	    {
	        FitMode fitting = (axis == 0 ? horizontalFit : verticalFit);
	        // Unconstrained axes are neither tracked nor resized, so they stay editable.
	        if (fitting == FitMode.Unconstrained)
	        {
	            return;
	        }

	        // Marking the axis as driven locks it in the inspector; SetLayoutHorizontal and
	        // OnDisable release it.
	        m_Tracker.Add(this, rectTransform, (axis == 0 ? DrivenTransformProperties.SizeDeltaX : DrivenTransformProperties.SizeDeltaY));

	        // Set size to min or preferred size
	        if (fitting == FitMode.MinSize)
	            rectTransform.SetSizeWithCurrentAnchors((RectTransform.Axis)axis, LayoutUtility.GetMinSize(m_Rect, axis));
	        else
	        {
	            // Apply padding to preffered size.
	            rectTransform.SetSizeWithCurrentAnchors((RectTransform.Axis)axis, LayoutUtility.GetPreferredSize(m_Rect, axis) + (axis == 0 ? padding.left + padding.right : padding.bottom + padding.top));
	        
	            //Manually set the position to the padding value to automatically position
	            var newPos = rectTransform.position;
	            // Worked example: a preferred height of 200 with top and bottom padding of 10
	            // gives a height of 220, and y becomes 10. This is the world position, not the
	            // anchored position.
	            newPos.y = padding.top;
	            rectTransform.position = newPos;
	        }
	    }

	    public virtual void SetLayoutHorizontal()
	    {
	        m_Tracker.Clear();
	        HandleSelfFittingAlongAxis(0);
	    }

	    public virtual void SetLayoutVertical()
	    {
	        // No Clear here, so the horizontal entry added just before stays registered.
	        HandleSelfFittingAlongAxis(1);
	    }

	    protected void SetDirty()
	    {
	        // Inactive components skip the rebuild; OnDisable calls MarkLayoutForRebuild directly
	        // because IsActive is already false by then.
	        if (!IsActive())
	            return;

	        LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
	    }

	}
}
