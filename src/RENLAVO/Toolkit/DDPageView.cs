/*
 * Turns a UGUI ScrollRect into a horizontally paged view that snaps to pages and shows a row of
 * dots. UpdatePageViewLayout forces the ScrollRect settings, makes the content mPageCount viewport
 * widths wide, creates or repositions the Page0..PageN-1 children and deletes other children, then
 * rebuilds the Indicator dots in play mode. During play, OnBeginDrag and OnEndDrag only switch
 * mStatus, and Update runs the rest: once the fling slows it picks a target page, then eases
 * horizontalNormalizedPosition toward it and raises pageChanged事件 if the page differs. In edit
 * mode Update only reapplies the layout each frame.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

namespace RENLAVO
{
    /// <summary>
    /// UI组件：分页切换，挂在UGUI的ScrollView上
    /// 可用脚本直接使用的接口/方法/属性：pageChanged事件，GotoPageImmediate立即跳到无动画()
    /// </summary>
    [ExecuteInEditMode]
    public class DDPageView : MonoBehaviour, IBeginDragHandler, IEndDragHandler
    {
        // 页切换触发事件
        public delegate void DDPageViewChanged(int pageIndex页码0起);
        /// <summary>
        /// Raised at most once per drag, when the snap animation settles on a page different from
        /// the one before the drag; GotoPageImmediate does not raise it.
        /// </summary>
        public event DDPageViewChanged pageChanged事件;

        /// <summary>
        /// Current page, and also the target page while snapping. Update, the layout pass and the
        /// position helper do nothing when it falls outside 0..mPageCount-1.
        /// </summary>
        [Header("第几页（0起）")]
        public int mPageIndex第几页0起;//0 index起
        [Header("页数")]
        public int mPageCount页数 = 6;
        [Header("页指示器颜色")]
        public Color mPageIndicator页指示器颜色 = new Color32(0x9c, 0x9c, 0x9c, 0xff);
        [Header("页指示器高亮颜色")]
        public Color mPageIndicatorHighLight页指示器高亮颜色 = Color.white;
        [Header("页指示器 X 间隔")]
        public float mIndicatorXOffsetX间隔 = 40;
        [Header("页指示器 Y 坐标（从下边界往上算）")]
        public float mIndicatorYPosY位置底往上 = 140;
        [Header("页指示器方块尺寸")]
        public float mIndicatorWidth白块宽 = 20f;

        /// <summary>
        /// Set when the snap target is chosen and cleared when the snap finishes, so one drag fires
        /// at most one event.
        /// </summary>
        private bool mIsChanged;//是否需要触发页切换回调

        private ScrollRect mScrollRect;

        /// <summary>
        /// Idle → Draging (OnBeginDrag) → WaitVelocitySlowdown (OnEndDrag) → Attracting (Update,
        /// once the velocity is low) → Idle (Update, once the page is reached).
        /// </summary>
        private enum PageViewStatus
        {
            Idle, Draging, WaitVelocitySlowdown, Attracting
        };

        /// <summary>
        /// Reads and writes the size of this object's own RectTransform through the
        /// ddexGetSize/ddexSetSize helpers.
        /// </summary>
        public Vector2 PageViewSize尺寸//一页的大小（即 scrollView的viewport的大小）
        {
            get
            {
                return ((RectTransform)transform).ddexGetSize();
            }

            set
            { 
                ((RectTransform)transform).ddexSetSize(value);
            }
        }

        /// <summary>
        /// 取当前页的 RectTransform 方便修改外观 
        /// </summary>
        /// <returns></returns>
        public RectTransform GetCurrentPage取当前页()
        {
            // Uses the stored index, so during a snap it returns the target page rather than the
            // page under the finger.
            return GetSubPage取子页(mPageIndex第几页0起);
        }

        /// <summary>
        /// 取某子页
        /// </summary>
        /// <param name="indexFrom0起"></param>
        /// <returns></returns>
        public RectTransform GetSubPage取子页(int indexFrom0起)
        {
            // The path is relative to this object, so it returns null unless the children are
            // named Viewport/Content/PageN, as the layout pass creates them.
            string pageName = "Viewport/Content" + "/Page" + indexFrom0起;
            return transform.Find(pageName) as RectTransform;
        }

        /// <summary>
        /// Caches the ScrollRect that the rest of the class relies on.
        /// </summary>
        void Start()
        {
            mScrollRect = GetComponent<ScrollRect>();

            // In play mode the layout always runs, and it reports a missing ScrollRect itself. In
            // edit mode it runs only when a ScrollRect is present.
            if (Application.isPlaying || mScrollRect)
            {
                UpdatePageViewLayout修改了属性后更新外观();
            }
        }

        void Update()
        {
            // In the editor the component is fetched again each frame, since it may have been
            // added or removed in the inspector. The runtime state machine is skipped there.
            if (!Application.isPlaying)//Editor模式每Update
            {
                mScrollRect = GetComponent<ScrollRect>();

                if (mScrollRect)
                {
                    UpdatePageViewLayout修改了属性后更新外观();
                }
                return;
            }

            // An out-of-range index or a zero page count stops all runtime logic, including the
            // dot update.
            if (mPageIndex第几页0起 < 0 || mPageIndex第几页0起 >= mPageCount页数 || mPageCount页数 <= 0)
            {
                return;
            }

            // Waits until inertia has carried the content far enough that its speed drops below
            // 500, then chooses the page to snap to.
            if (mStatus == PageViewStatus.WaitVelocitySlowdown)//由OnEndDrag设置
            {
                if (mScrollRect.velocity.magnitude < 500)
                {
                    mStatus = PageViewStatus.Attracting;
                    float pageH = GetPageHorizontalNormalizedPosition(mPageIndex第几页0起);
                    float currH = mScrollRect.horizontalNormalizedPosition;

                    // Pages sit at multiples of step, and truncation biases the choice toward the
                    // drag direction. With 5 pages (step 0.25) and page 2 at 0.5, a leftward drag
                    // gives floor(currH/step + 0.15), so currH 0.44 yields floor(1.91) = 1. A
                    // rightward drag gives floor(currH/step + 0.85), so 0.54 yields floor(3.01) =
                    // 3. A movement of more than 15% of a page width therefore turns the page.
                    float step = 1f / (mPageCount页数 - 1);
                    int newPageIndex;
                    if (currH < pageH)
                    {//右滑
                        DDLog.Log("向右", currH);
                        newPageIndex = (int)((currH + step * 0.5f - step * 0.35f) / step);
                    }
                    else
                    {//左滑
                        DDLog.Log("向左", currH);
                        newPageIndex = (int)((currH + step * 0.5f + step * 0.35f) / step);
                    }
                    // Elastic overscroll can push currH below 0 or above 1, so the index is
                    // clamped to a real page.
                    if (newPageIndex < 0)
                    {
                        newPageIndex = 0;
                    }
                    if (newPageIndex >= mPageCount页数)
                    {
                        newPageIndex = mPageCount页数 - 1;
                    }
                    // Compares against the page before the drag, so a drag that springs back to
                    // the same page fires no event.
                    if(mPageIndex第几页0起 != newPageIndex)
                    {
                        mIsChanged = true;
                    }
                    else
                    {
                        mIsChanged = false;
                    }
                    mPageIndex第几页0起 = newPageIndex;
                }
            }
            else if (mStatus == PageViewStatus.Attracting)
            {
                // Each frame moves part of the remaining distance and snaps exactly once the gap
                // is small.
                float targetH = GetPageHorizontalNormalizedPosition(mPageIndex第几页0起);

                float currH = mScrollRect.horizontalNormalizedPosition;
                // 0.005 is in normalized units. With 5 pages that is 2% of a page width.
                if (Mathf.Abs(currH - targetH) < 0.005f)
                {
                    currH = targetH;
                    mStatus = PageViewStatus.Idle;
                    if (pageChanged事件 != null && mIsChanged)
                    {
                        pageChanged事件(mPageIndex第几页0起);
                    }
                    mIsChanged = false;
                }
                else
                {
                    // Moves deltaTime*8 of the remaining distance each frame, about 13% at 60 fps,
                    // which gives an ease-out that slows near the target.
                    currH = Mathf.Lerp(currH, targetH, Time.deltaTime * 8.0f);
                }

                // Written back every snapping frame, including the last, exact one.
                mScrollRect.horizontalNormalizedPosition = currH;
            }

            // Runs every play-mode frame in any state, so the highlighted dot follows the finger
            // while dragging.
            UpdatePageIndicator();
        }

        /// <summary>
        /// The ScrollRect moves the content itself while dragging; this handler only stops any snap
        /// in progress.
        /// </summary>
        public void OnBeginDrag(PointerEventData eventData)
        {
            mStatus = PageViewStatus.Draging;
        }

        /// <summary>
        /// Hands control to Update, which lets inertia run before snapping.
        /// </summary>
        public void OnEndDrag(PointerEventData eventData)
        {
            mStatus = PageViewStatus.WaitVelocitySlowdown;
        }

        /// <summary>
        /// pagePosition,return 0.0f ~ 1.0f
        /// </summary>
        /// <param name="indexOfPage"></param>
        /// <returns></returns>
        private float GetPageHorizontalNormalizedPosition(int indexOfPage)
        {
            if (mPageIndex第几页0起 < 0 || mPageIndex第几页0起 >= mPageCount页数 || mPageCount页数 <= 0)
            {
                return 0f;
            }
            // With one page every position is 0, which also avoids dividing by zero below.
            if (mPageCount页数 == 1)
            {
                return 0f;
            }
            // Page i maps to i/(count-1), so the first page is 0 and the last is 1. For example,
            // with 6 pages page 3 maps to 0.6.
            return indexOfPage * 1.0f / (mPageCount页数 - 1);
        }

        /// <summary>
        /// immediately go to a page，move to page at once，set paged index immediately
        /// </summary>
        /// <param name="pageIndex下标0起"></param>
        public void GotoPageImmediate立即跳到无动画(int pageIndex下标0起)
        {
            // The layout runs before the index changes, so its own scroll write uses the old index
            // and is overwritten next. There is no animation, no event and no change to mStatus.
            UpdatePageViewLayout修改了属性后更新外观();
            mPageIndex第几页0起 = pageIndex下标0起;
            mScrollRect.horizontalNormalizedPosition = GetPageHorizontalNormalizedPosition(mPageIndex第几页0起);
        }

        /// <summary>
        /// Can be called repeatedly: each block compares the current values first and writes only
        /// what differs, and pages are repositioned every time.
        /// </summary>
        public void UpdatePageViewLayout修改了属性后更新外观()
        {
            if (mPageIndex第几页0起 < 0 || mPageIndex第几页0起 >= mPageCount页数 || mPageCount页数 <= 0)
            {
                return;
            }
            bool isChanged = false;
            // Without a ScrollRect both a console line and an alert box are produced, and nothing
            // else is changed.
            if (!mScrollRect)
            {
                DDLog.Log("需要新建一个UGUI的ScrollView，然后加入DDPageView脚本在名为‘Scroll View' 的游戏对象上");
                DDMsg.msgBox("需要新建一个UGUI的ScrollView，然后加入DDPageView脚本在名为‘Scroll View' 的游戏对象上");
                return;
            }

            // Paging is horizontal only; scrollbars would fight the snapping position.
            if (mScrollRect.vertical != false
                || mScrollRect.horizontal != true
                || mScrollRect.verticalScrollbar != null
                || mScrollRect.horizontalScrollbar != null)
            {
                mScrollRect.vertical = false;
                mScrollRect.horizontal = true;
                mScrollRect.verticalScrollbar = null;
                mScrollRect.horizontalScrollbar = null;
                isChanged = true;
            }
            // The ScrollRect keeps only 0.5% of its velocity per second of inertia, so a fling
            // dies quickly and the snap logic in Update takes over. The exact float comparisons
            // hold because the same literals are written below.
            if (mScrollRect.movementType != ScrollRect.MovementType.Elastic
               || mScrollRect.elasticity != 0.1f
               || mScrollRect.inertia != true
               || mScrollRect.decelerationRate != 0.005f
                )
            {
                mScrollRect.movementType = ScrollRect.MovementType.Elastic;
                mScrollRect.elasticity = 0.1f;
                mScrollRect.inertia = true;
                mScrollRect.decelerationRate = 0.005f;
                isChanged = true;
            }
            // Destroy is deferred and allowed only in play mode, so the editor path uses
            // DestroyImmediate; the same split recurs below.
            Transform trans = mScrollRect.transform.Find("Scrollbar Horizontal");
            if (trans)
            {
                if (Application.isPlaying)
                {
                    GameObject.Destroy(trans.gameObject);
                }
                else
                {
                    GameObject.DestroyImmediate(trans.gameObject);
                }
                isChanged = true;
            }

            trans = mScrollRect.transform.Find("Scrollbar Vertical");
            if (trans)
            {
                if (Application.isPlaying)
                {
                    GameObject.Destroy(trans.gameObject);
                }
                else
                {
                    GameObject.DestroyImmediate(trans.gameObject);
                }
                isChanged = true;
            }
            //RectTransform  viewport
            RectTransform viewport = mScrollRect.viewport;
            // The viewport is stretched over the ScrollRect with a top-left pivot, so page and dot
            // positions below are measured from its top-left corner.
            if (viewport.anchorMin != new Vector2(0.0f, 0.0f)
                || viewport.anchorMax != new Vector2(1.0f, 1.0f)
                || viewport.offsetMin != new Vector2(0.0f, 0.0f)
                || viewport.offsetMax != new Vector2(0.0f, 0.0f)
                || viewport.pivot != new Vector2(0.0f, 1.0f)
                )
            {
                viewport.anchorMin = new Vector2(0.0f, 0.0f);
                viewport.anchorMax = new Vector2(1.0f, 1.0f);
                viewport.offsetMin = new Vector2(0.0f, 0.0f);
                viewport.offsetMax = new Vector2(0.0f, 0.0f);
                viewport.pivot = new Vector2(0.0f, 1.0f);//position(x,y) is pivot
                isChanged = true;
            }
            //RectTransform  content
            float viewWidth = mPageCount页数 * viewport.rect.width;
            // The content is mPageCount viewports wide. Because its anchors stretch over the
            // viewport, offsetMax.x holds only the extra width; for example, 6 pages of 720 give a
            // width of 4320 and an offset of 3600.
            float offsetMaxX = viewWidth - viewport.rect.width;
            RectTransform content = mScrollRect.content;
            // The 1-unit tolerance on offsetMax.x absorbs float rounding, so a matching layout is
            // not rewritten every frame.
            if (content.anchorMin != new Vector2(0.0f, 0.0f)
               || content.anchorMax != new Vector2(1.0f, 1.0f)
               || content.offsetMin != new Vector2(0.0f, 0.0f)
               || content.pivot != new Vector2(0.0f, 1.0f)
               || Mathf.Abs(content.offsetMax.x - offsetMaxX) > 1.0f//offsetMaxX精度问题不全等于
               )
            {
                content.anchorMin = new Vector2(0.0f, 0.0f);
                content.anchorMax = new Vector2(1.0f, 1.0f);
                content.offsetMin = new Vector2(0.0f, 0.0f);
                content.pivot = new Vector2(0.0f, 1.0f);
                // The content is placed at the origin before offsetMax widens it to the right.
                content.ddexSetPositionOfPivot设置位置(new Vector3(0, 0));
                content.offsetMax = new Vector2(offsetMaxX, 0.0f);
                isChanged = true;
            }

            //children pages：按mPageCount创建缺少的页并排好位置
            for (int i = 0; i < mPageCount页数; ++i)
            {
                // Existing PageN children are reused and missing ones are created, then every page
                // is resized and repositioned regardless.
                string nameOfChild = "Page" + i;
                //find child 
                RectTransform pageRect = content.Find(nameOfChild) as RectTransform;
                if (pageRect)
                {
                }
                else
                {
                    GameObject gb = new GameObject();
                    gb.name = nameOfChild;
                    // worldPositionStays false keeps the new object's local values relative to the
                    // content.
                    gb.transform.SetParent(content, false);
                    if (!gb.GetComponent<RectTransform>())
                    {
                        gb.AddComponent<RectTransform>();
                    }
                    // The new page takes the content's layer, so the same cameras render it.
                    DDLayerMask.SetGameObjectLayerForCreateGameObject(gb, content.gameObject.layer);

                    pageRect = gb.transform as RectTransform;

                    isChanged = true;
                }
                // Each page gets the viewport's size and a centred pivot. Page i is centred at x =
                // width*(i+0.5), y = -height/2 from the content's top-left, so with a 720×1280
                // viewport Page2 is centred at (1800, -640).
                pageRect.anchorMin = new Vector2(0.5f, 0.5f);
                pageRect.anchorMax = new Vector2(0.5f, 0.5f);
                pageRect.pivot = new Vector2(0.5f, 0.5f);
                pageRect.ddexSetSize(viewport.rect.size);
                float x = viewport.rect.width * (i + 0.5f);
                float y = -viewport.rect.height * 0.5f;

                pageRect.ddexSetPositionOfPivot设置位置(new Vector2(x, y));
            }

            // Cleanup pass over the content's children. The first child with each name is kept;
            // later duplicates, names not starting with "Page", and names whose suffix is not a
            // plain integer are destroyed. Names such as Page7 survive even when mPageCount is 6.
            Dictionary<string, Transform> dic = new Dictionary<string, Transform>();
            foreach (Transform varItem in content.transform)
            {
                if (dic.ContainsKey(varItem.gameObject.name))
                {//重复名字子
                    if (Application.isPlaying)
                    {
                        GameObject.Destroy(varItem.gameObject);
                    }
                    else
                    {
                        GameObject.DestroyImmediate(varItem.gameObject);
                    }
                    isChanged = true;
                    continue;
                }
                // Anything placed directly under the content that is not a page is removed, so
                // extra UI must go inside a page.
                if (!varItem.gameObject.name.StartsWith("Page"))
                {//不是Page开头的子
                    if (Application.isPlaying)
                    {
                        GameObject.Destroy(varItem.gameObject);
                    }
                    else
                    {
                        GameObject.DestroyImmediate(varItem.gameObject);
                    }
                    isChanged = true;
                    continue;
                }
                // Keeps the number only when it round-trips through int.ToString: "Page1" is kept,
                // while "Page01" or "Page+1" parse but differ and are removed.
                string strPageNumber = varItem.gameObject.name.Substring("Page".Length);
                int n = -1;
                if (int.TryParse(strPageNumber, out n))
                {//Page后是规范的数字才保留
                    // dic only records names already kept, which lets later duplicates be
                    // detected.
                    if (n.ToString() == strPageNumber)
                    {
                        dic.Add(varItem.gameObject.name, varItem);
                    }
                    else
                    {
                        if (Application.isPlaying)
                        {
                            GameObject.Destroy(varItem.gameObject);
                        }
                        else
                        {
                            GameObject.DestroyImmediate(varItem.gameObject);
                        }
                        isChanged = true;
                        continue;
                    }
                }
                else
                {
                    if (Application.isPlaying)
                    {
                        GameObject.Destroy(varItem.gameObject);
                    }
                    else
                    {
                        GameObject.DestroyImmediate(varItem.gameObject);
                    }
                    isChanged = true;
                    continue;
                }
            }

            // Scrolls to the current page once the layout is settled.
            mScrollRect.horizontalNormalizedPosition = GetPageHorizontalNormalizedPosition(mPageIndex第几页0起);

            // Dots are instantiated from a resource only in play mode, so edit-mode layout passes
            // create none.
            if (Application.isPlaying)
            {
                CreatePageIndicator();
            }
        }

        /// <summary>
        /// Index of the dot UpdatePageIndicator last highlighted; -1 means it has none to restore
        /// yet.
        /// </summary>
        private int mLastHighLight = -1;

        /// <summary>
        /// 创建当前页指示器
        /// </summary>
        private void CreatePageIndicator()
        {
            // Rebuilds the dots from scratch, so UpdatePageIndicator has nothing to restore
            // afterward.
            mLastHighLight = -1;
            //先删除所有
            foreach (RectTransform varItem in mScrollRect.viewport.transform)
            {
                if (varItem.gameObject.name.StartsWith("Indicator"))
                {
                    if (Application.isPlaying)
                    {
                        GameObject.Destroy(varItem.gameObject);
                    }
                    else
                    {
                        GameObject.DestroyImmediate(varItem.gameObject);
                    }
                }
            }

            // One dot per page is instantiated from the DDIndicator resource and given the normal
            // colour and the ScrollRect's layer.
            for (int i = 0; i < mPageCount页数; ++i)
            {
                string nameOfGameObject = "Indicator" + i;
                GameObject gb = (GameObject)GameObject.Instantiate(DDResourcesDD.Load("DDIndicator"));
                gb.name = nameOfGameObject;

                Image img = gb.GetComponent<Image>();
                img.color = mPageIndicator页指示器颜色;

                gb.transform.SetParent(mScrollRect.viewport, false);
                DDLayerMask.SetGameObjectLayerForCreateGameObject(gb, mScrollRect.gameObject.layer);
                gb.GetComponent<RectTransform>().ddexSetSize(new Vector2(mIndicatorWidth白块宽, mIndicatorWidth白块宽));
                float width = mScrollRect.viewport.ddexGetWidth();
                float height = mScrollRect.viewport.ddexGetHeight();
                // The dots form a row centred in the viewport. With width 720, 6 pages and a
                // spacing of 40, startX = (720-200)/2 = 260, so the dots sit at x = 260, 300 …
                // 460.
                float startX = (width - (mPageCount页数 - 1) * mIndicatorXOffsetX间隔) / 2;
                float x = startX + mIndicatorXOffsetX间隔 * i;
                // With the viewport's top-left pivot, -height + mIndicatorYPosY位置底往上 places the
                // row that far up from the bottom edge.
                float y = -height + mIndicatorYPosY位置底往上;
                gb.GetComponent<RectTransform>().ddexSetPositionOfPivot设置位置(new Vector2(x, y));
            }
            // Only the current page's dot is highlighted at creation time.
            string nameOfSelectdGameObject = "Indicator" + mPageIndex第几页0起;
            RectTransform selectedIndicator = mScrollRect.viewport.Find(nameOfSelectdGameObject) as RectTransform;
            selectedIndicator.GetComponent<Image>().color = mPageIndicatorHighLight页指示器高亮颜色;
        }

        /// <summary>
        /// 更新当前选中项
        /// </summary>
        private void UpdatePageIndicator()
        {
            //恢复前一页
            if (mLastHighLight != -1)
            {
                // Returns the previously highlighted dot to the normal colour before a new one is
                // chosen.
                string lastNameOfGameObject = "Indicator" + mLastHighLight;
                mScrollRect.viewport.Find(lastNameOfGameObject).GetComponent<Image>().color = mPageIndicator页指示器颜色;
            }

            // Rounds the live scroll position to the nearest page, floor(pos/step + 0.5). With 5
            // pages a position of 0.6 gives floor(2.9) = 2. The clamps below cover elastic
            // overshoot past 0 or 1.
            float step = 1.0f / (mPageCount页数 - 1);
            int newPageIndex = (int)((mScrollRect.horizontalNormalizedPosition + 0.5f * step) / step);//弹性滑动时可能越界
            if (newPageIndex < 0)
            {
                newPageIndex = 0;
            }
            if (newPageIndex >= mPageCount页数)
            {
                newPageIndex = mPageCount页数 - 1;
            }
            mLastHighLight = newPageIndex;
            string nameOfSelectdGameObject = "Indicator" + newPageIndex;
            RectTransform selectedIndicator = mScrollRect.viewport.Find(nameOfSelectdGameObject) as RectTransform;
            selectedIndicator.GetComponent<Image>().color = mPageIndicatorHighLight页指示器高亮颜色;
        }

        #region --- vars & properties

        /// <summary>
        /// Starts Idle and is changed only by the drag handlers and Update.
        /// </summary>
        private PageViewStatus mStatus = PageViewStatus.Idle;

        #endregion
    }

}
