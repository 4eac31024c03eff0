/*
 * Fills a scroll view's content with a fixed pool of cells in a grid, then recycles whole rows as
 * the content scrolls up. Start copies the sprites into data and builds the grid. Each Update
 * checks how far the content has moved since lastPos, and LoopScrolView then moves the oldest
 * columnCount cells below the last cell with the next sprites. loopCount, HeadNum and TailNum tie
 * the rows recycled to the data indexes shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIScrollViewTest : MonoBehaviour
{
    /// <summary>
    /// Cells in recycling order: the front holds the oldest placed cell, and each recycled cell is
    /// re-enqueued at the back.
    /// </summary>
    public Queue F_cellQuee = new Queue();
    public Queue B_cellQuee = new Queue();
    public RectTransform content;
    public GameObject cell;
    public int cellAmount;
    public int columnCount;
    public Vector2 cellSize = new Vector2(100, 100);
    public Vector2 cellOffset = new Vector2(0, 0);
    private int rowCount;
    public float lastPos;
    /// <summary>
    /// Rows recycled so far; each one consumes columnCount more data items.
    /// </summary>
    public int loopCount;
    /// <summary>
    /// Data indexes of the first and last sprites shown; TailNum starts at cellAmount - 1 in Start.
    /// </summary>
    public int HeadNum;
    public int TailNum;
    public Sprite[] sp;
    public List<Sprite> data;
    void Start()
    {
        for (int i = 0; i < sp.Length; i++)
        {
            data.Add(sp[i]);
        }
        InitialScrollView(data);
        TailNum = cellAmount - 1;
        lastPos = content.localPosition.y;
    }

    // Update is called once per frame

    void Update()
    {
        // Recycles once the content has risen more than one cell height and unshown items remain.
        // With 20 items, cellAmount 10 and columnCount 3, loopCount 3 leaves 1 and loopCount 4
        // gives -2, so at most four rows recycle.
        if (content.localPosition.y - lastPos > cellSize.y &&data.Count - cellAmount - loopCount * columnCount > 0)
        {
            LoopScrolView(data);
            lastPos = content.localPosition.y;
        }



    }

    void InitialScrollView(List<Sprite> data)
    {

        for (int i = 0; i < cellAmount; i++)
        {
            GameObject cells = Instantiate(cell.gameObject);
            cells.transform.SetParent(content);
            cells.name = "cell0" + i;
            cells.transform.GetChild(0).GetComponent<Text>().text = "cell0" + i;
            cells.GetComponent<Image>().sprite = data[i];
        }
        for (int i = content.childCount-1; i >= 0 ; i--)
        {
            B_cellQuee.Enqueue(content.GetChild(i).gameObject);
        }
        for (int i = 0; i < content.childCount ; i++)
        {
            F_cellQuee.Enqueue(content.GetChild(i).gameObject);
        }


        // Ceiling division: 10 cells in 3 columns give 3 full rows plus 1, so rowCount is 4.
        if (cellAmount % columnCount > 0)
        {
            rowCount = (cellAmount / columnCount) + 1;
        }
        else
        {
            rowCount = (cellAmount / columnCount);
        }
        int number = 0;
        for (int i = 1; i <= rowCount; i++)
        {

            for (int j = 1; j <= columnCount; j++)
            {
                if (number < cellAmount)
                {
                    // Offset from the content's top-left, stepping by cell size plus offset: with
                    // 100x100 cells and zero offset, row 2 column 3 gives (250, -150).
                    Vector2 pos = new Vector2(cellSize.x / 2 + (cellSize.x + cellOffset.x) * (j - 1), -cellSize.y / 2 - (cellOffset.y + cellSize.y) * (i - 1));


                    content.GetChild(number).GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, cellSize.x);
                    content.GetChild(number).GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0, cellSize.y);

                    content.GetChild(number).GetComponent<RectTransform>().anchoredPosition = pos;
                    
                    number++;
                }
                else
                {
                    break;
                }
            }
        }
        Vector2 size = content.sizeDelta;
        content.sizeDelta = new Vector2(size.x, rowCount * cellSize.y + cellOffset.y * (rowCount - 1));
    }




    void SetContentSize(int upperCount, int bottomCount)
    {

        if (content.sizeDelta != new Vector2(content.sizeDelta.x, content.sizeDelta.y + bottomCount * (cellSize.y + cellOffset.y)))
        {
            content.sizeDelta = new Vector2(content.sizeDelta.x, content.sizeDelta.y + bottomCount * (cellSize.y + cellOffset.y));
        }

    }
    /// <summary>
    /// Places slot index relative to pos, the last cell's position. Each pass adds exactly
    /// columnCount cells, so the last cell stays in column cellAmount % columnCount and the same
    /// split applies on every pass.
    /// </summary>
    void SetBottomCellPosition(int index,RectTransform rect, Vector2 pos) {
        Vector3 cpos = new Vector2();
        // Full last row: every slot goes one row down, with slot columnCount - 1 directly under
        // pos and lower slots stepped left.
        if (cellAmount % columnCount == 0)
        {
            float xpos = pos.x - cellSize.x * (columnCount - index - 1) - cellOffset.x * (columnCount - index - 1);
            float ypos = pos.y - cellSize.y - cellOffset.y;
            cpos = new Vector2(xpos, ypos);
        }
        else
        {
            // With 10 cells in 3 columns (remainder 1), slots 0 and 1 fill columns 2 and 3 beside
            // pos, and slot 2 fails this test and wraps to column 1 of the next row.
            if((cellAmount%columnCount + index + 1) <= columnCount)
            {
                float xpos = pos.x + cellSize.x * (index + 1) + cellOffset.x * (index + 1);
                float ypos = pos.y;
                cpos = new Vector2(xpos, ypos);
            }
            else
            {
                float xpos = pos.x - cellSize.x * (columnCount - index - 1) - cellOffset.x * (columnCount - index - 1);
                float ypos = pos.y - cellSize.y - cellOffset.y;
                cpos = new Vector2(xpos, ypos);
            }
          
        }
        rect.anchoredPosition = cpos;
        rect.SetAsLastSibling();
    }
    void SetUpperCellPosition(int index, RectTransform rect, Vector2 pos)
    {
        Vector3 cpos = new Vector2();
        if (cellAmount % columnCount == 0)
        {
            float xpos = pos.x + cellSize.x * (index) + cellOffset.x * (index);
            float ypos = pos.y + cellSize.y  + cellOffset.y;
            cpos = new Vector2(xpos, ypos);
        }
        rect.anchoredPosition = cpos;
        rect.SetAsFirstSibling();
    }

    void ShowRestCellData(Image cell, int index) {

        // Advances the shown window by one item; once TailNum is the last index, the cell keeps
        // its old sprite.
        if (TailNum < data.Count - 1)
        {
            Debug.LogError("当前的序号是：：：：" + TailNum);
            TailNum++;
            HeadNum++;
            cell.sprite = data[TailNum];
        }
      

    }
    void ShowPreviousCellData(Image cell, int index)
    {
        if (HeadNum > 0)
        {
            Debug.LogError("当前的序号是：：：：" + HeadNum);
            TailNum--;
            HeadNum--;
            cell.sprite = data[HeadNum];
        }

    }
    void LoopScrolView(List<Sprite> data)
    {
        SetContentSize(0,1);
        loopCount++;
        // The last child is the most recently placed cell, and its position is the reference for
        // every slot in this pass.
        RectTransform pos = content.GetChild(content.childCount-1).GetComponent<RectTransform>();
        for (int i = 0; i < columnCount; i++)
        {
            // The oldest cell is dequeued and re-enqueued at the back, so the queue rotates
            // through the pool in placement order.
            GameObject changeCell = (GameObject)F_cellQuee.Dequeue();
            RectTransform rect = changeCell.GetComponent<RectTransform>();
            ShowRestCellData(changeCell.GetComponent<Image>(), i);
            SetBottomCellPosition(i,rect, pos.anchoredPosition);
            F_cellQuee.Enqueue(changeCell);

        }
    }
}
