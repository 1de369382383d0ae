/*
 * Shows the game's report lines in a scroll view that only places text cells for the lines in
 * view. InintData measures every line once with the serialized celltextPrefab text, storing each
 * line's top y in posyList and sizing the content. Each scroll event then runs UpdateScroView,
 * which hides all pooled cells and places reused ones for the visible range. Init must run first,
 * since it wires the scroll listener and caches the rects both steps read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class ReportUI : MonoBehaviour,IUIManager
{
    private Text titleText;
    [SerializeField]
    private Text desText;
    ScrollRect scroview;
    RectTransform _scroviewRect;
    RectTransform _contentRect;
    float totalHeight;//内容的总高度
    [SerializeField]
    Text celltextPrefab;
    RectTransform celltextPrefabRect;
    int spaceY = 25;
    /// <summary>
    /// Top y of each report line in content space, negative and falling, in the order GetReportStr
    /// returns them; UpdateScroView indexes it with the same list, so both must come from the same
    /// report data.
    /// </summary>
    List<float> posyList = new List<float>();
    /// <summary>
    /// Pool of created cells; it grows but is never shrunk, and a cell counts as free when it is
    /// inactive.
    /// </summary>
    List<Text> cellList = new List<Text>();
    public void Init()
    {
        titleText = transform.Find("title").GetComponent<Text>();
        scroview = transform.Find("list0").GetComponent<ScrollRect>();
        scroview.onValueChanged.AddListener(this.OnScrollRectValueChange);
        _scroviewRect = scroview.GetComponent<RectTransform>();
        _contentRect = scroview.content.GetComponent<RectTransform>();
        celltextPrefabRect = celltextPrefab.GetComponent<RectTransform>();
        Hide();
    }
    void OnScrollRectValueChange(Vector2 vect)
    {
        float y = _contentRect.anchoredPosition.y;
        UpdateScroView(y);
    }
    public void Show()
    {
        // Layout is measured before the scroll position is reset, and the handler is called by
        // hand so the cells get placed even if setting the position fires no change event.
        int size = InintData();
        scroview.normalizedPosition = new Vector2(0, 0);
        OnScrollRectValueChange(Vector2.zero);
        this.transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }
    private void HideAllCell()
    {
        for (int i = 0; i < cellList.Count; i++)
        {
            cellList[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Returns the first inactive pooled cell as it is, without setting its text or activating it;
    /// otherwise it instantiates a new active cell under the content. Callers must activate each
    /// returned cell before asking for the next one, or the same cell comes back.
    /// </summary>
    Text Getcell(string str)
    {
        Text obj = null;
        for (int i=0;i<cellList.Count;i++)
        {
            if(!cellList[i].gameObject.activeSelf)
            {
                obj = cellList[i];
                return obj;
            }
        }
        obj = GameObject.Instantiate(celltextPrefab);
        obj.text = str;
        obj.transform.SetParent(scroview.content.transform);
        obj.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
        cellList.Add(obj);
        obj.gameObject.SetActive(true);
        return obj;
    }
    private int InintData()
    {
        List<string> reportList = Game.GameDataManager.GetReportStr();
        //先计算出自适应的
        posyList.Clear();
        int size = reportList.Count;
        Debug.Log("reportList size = " + size);
        //计算行高
        totalHeight = 0;
        int nNum = reportList.Count;
        float posY = 0f;
        // Worked case: line heights 40 and 60 with spaceY 25 give tops -10 and -75, and posY ends
        // at -160, so the content is 160 high unless the viewport is taller.
        for (int i=0; i < nNum;++i)
        {
            celltextPrefab.text = reportList[i];
            // Rebuilding the layout makes preferredHeight reflect the text just assigned.
            LayoutRebuilder.ForceRebuildLayoutImmediate(celltextPrefabRect);
            float cellY = celltextPrefab.preferredHeight;
            if(i == 0)
            {
                float y = -10;
                posyList.Add(y);
                posY = y - cellY - spaceY;
            }
            else
            {
                posyList.Add(posY);
                posY = posY - cellY - spaceY;
            }
        }

        totalHeight = -posY;
        // Keeps the content at least as tall as the viewport when there are few lines.
        totalHeight = Mathf.Max(totalHeight, _scroviewRect.rect.height);
        _contentRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, totalHeight);
        LayoutRebuilder.ForceRebuildLayoutImmediate(_contentRect);
        return size;
    }

    public void UpdateScroView(float y)
    {
        HideAllCell();
        // The content's anchored y grows as it scrolls up, so the visible band in content space
        // runs from -y down to -y minus the viewport height.
        float top = -y;
        float bottom = top - _scroviewRect.rect.height;
        List<string> reportList = Game.GameDataManager.GetReportStr();
        int size = reportList.Count;
        int startIndex = 0;//要显示的开始索引
        //顶部的索引，出列表的索引  list[0,1,2,3,4,5,6,7,8]
        for (int i = 0; i < size; ++i)
        {
            float posY = posyList[i];
            if (top < posY)
            {
                continue;
            }
            // Starting one before the first line whose top is at or below the view top also draws
            // the line cut off at the top edge. Example: top -100 with tops -10, -75, -160 stops
            // at index 2 and starts at 1.
            startIndex = i - 1;
            break;//找到就不管了  
        }
        // Clamps the -1 produced at index 0; with an empty list this yields 0 and the loop below
        // does not run.
        startIndex = Mathf.Min(startIndex, size - 1);
        startIndex = Mathf.Max(startIndex, 0);

        //下面的索引,小于渲染的距离，结束索引
        float cellX = 10;
        int lastIndex = startIndex;
        for (int i = startIndex; i < size; i++)
        {
            float posY = posyList[i];
            if (posY < bottom)
            {
                break;
            }
            //cell的操作
            Text cell = Getcell(reportList[i]);
            cell.text = reportList[i];
            RectTransform rectTransform = cell.GetComponent<RectTransform>();
            LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);
            // Activating here, before the next Getcell call, is what gives each visible line its
            // own cell.
            cell.gameObject.SetActive(true);
            rectTransform.anchoredPosition = new Vector2(cellX, posY);
            lastIndex = i;//当前最底部的那个下标
        }

    }

    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
    }
    public void BackClick()
    {
        Hide();
        //解除暂停
        Game.Instance.ResumePause();
    }
}
