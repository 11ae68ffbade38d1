/*
 * Instantiates copies of the guiBagItem prefab as bag slots under a parent transform and returns
 * their GuiBagItem components. Slots can be created singly, as a row from the origin, as a row or
 * column placed by a pivot, or as a grid. The static instance points to the last component that
 * ran Awake, so one must exist in the scene and have woken before callers use it. Every created
 * slot gets unit local scale, and the multi-slot methods also give each an empty icon.
 */
using UnityEngine;

public class GuiBagItemTools : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, overwritten by any later instance, and not cleared on destroy.
    /// </summary>
    private static GuiBagItemTools _instance;
    
    public GameObject guiBagItem;

    void Awake()
    {
        _instance = this;
    }
   
    /// <summary>
    /// 获得背包格子工具实例；
    /// </summary>
    public static GuiBagItemTools instance
    {
        get
        {
            return _instance;
        }
    }  

    /// <summary>
    /// 生成一个背包格子;
    /// </summary>
    /// <param name="tf"></param>
    public GuiBagItem CreateGuiBagItem(Transform tf)
    {
        // The prefab must carry a GuiBagItem; otherwise GetComponent returns null.
        GameObject go_item = (GameObject)GameObject.Instantiate(guiBagItem);
        // Assigning parent this way keeps world position, so local position and scale are reset
        // right after.
        go_item.transform.parent = tf;
        go_item.transform.localPosition = Vector3.zero;
        go_item.transform.localScale = Vector3.one;

        return go_item.transform.GetComponent<GuiBagItem>();
    }
    /// <summary>
    /// 创建横向格子组;
    /// </summary>
    /// <param name="tf">父对象</param>
    /// <param name="column">列数</param>
    /// <param name="width">格子间距</param>
    public GuiBagItem[] CreateGuiBagItems(Transform tf, int column ,float width)
    {
        // Slots run rightward from the parent origin with x = width * i: column 3 and width 80
        // give x 0, 80, 160. A column of 0 returns an empty array.
        GuiBagItem[] items = new GuiBagItem[column];
        Vector3 position = Vector3.zero;
        for (int i = 0; i < column; i++)
        {
            GameObject go_item = (GameObject)GameObject.Instantiate(guiBagItem);
            
            go_item.transform.parent = tf;
            position.x = width * i;          

            go_item.transform.localPosition = position;          
            go_item.transform.localScale = Vector3.one;
            go_item.transform.GetComponent<GuiBagItem>().SetIcon(string.Empty);
            items[i] = go_item.transform.GetComponent<GuiBagItem>();
        }
        return items;
    }
    /// <summary>
    /// 创建背包格子组;
    /// </summary>
    /// <param name="tf">父对象</param>
    /// <param name="column">列数</param>
    /// <param name="direct">格子数排列方向</param>
    /// <param name="width">格子间距</param>
    public GuiBagItem[] CreateGuiBagItems(Transform tf, int column, float width, BagItemDiret direct, BagItemStartingPoint pivot,Vector3 vec3Offset)
    {
        GuiBagItem[] items = new GuiBagItem[column];
        Vector3 position = Vector3.zero;
        float leftOffest = 0;
        if (pivot == BagItemStartingPoint.center)
        {
            // leftOffest places the group relative to the origin. For column 3 and width 80,
            // center gives -80, so slots sit at -80, 0, 80; left or up gives -160, so the row ends
            // at 0; right or down gives 0, so it starts at 0.
            leftOffest = -width * (column-1) / 2;

        }
        else if (pivot == BagItemStartingPoint.left || pivot == BagItemStartingPoint.up)
        {
            leftOffest = -width * (column - 1);
        }
        else if(pivot == BagItemStartingPoint.right || pivot == BagItemStartingPoint.down)
        {
            leftOffest = 0;
        }

        for (int i = 0; i < column; i++)
        {
            if (direct == BagItemDiret.horizontal)
            {
                position = new Vector3(leftOffest + width * i, position.y, position.z);
            }
            else
            {
                // Vertical layouts negate the value so slots run down the y axis: center gives y
                // 80, 0, -80. x stays at 0.
                position = new Vector3(position.x, -(leftOffest + width * i), position.z);
            }
            GameObject go_item = (GameObject)GameObject.Instantiate(guiBagItem);

            go_item.transform.parent = tf;         
            // vec3Offset is added after the pivot layout and moves the whole group.
            go_item.transform.localPosition = position + vec3Offset;
            go_item.transform.localScale = Vector3.one;
            go_item.transform.GetComponent<GuiBagItem>().SetIcon(string.Empty);
            items[i] = go_item.transform.GetComponent<GuiBagItem>();
        }
        return items;
    }
    /// <summary>
    /// Same pivot layout as the overload above, without an extra offset.
    /// </summary>
    public GuiBagItem[] CreateGuiBagItems(Transform tf, int column, float width, BagItemDiret direct, BagItemStartingPoint pivot)
    {
        GuiBagItem[] items = new GuiBagItem[column];
        Vector3 position = Vector3.zero;
        float leftOffest = 0;
        if (pivot == BagItemStartingPoint.center)
        {
            leftOffest = -width * (column-1) / 2;

        }
        else if (pivot == BagItemStartingPoint.left || pivot == BagItemStartingPoint.up)
        {
            leftOffest = -width * (column-1);
        }
        else if (pivot == BagItemStartingPoint.right || pivot == BagItemStartingPoint.down)
        {
            leftOffest = 0;
        }
        for (int i = 0; i < column; i++)
        {
            if (direct == BagItemDiret.horizontal)
            {
                position = new Vector3(leftOffest + width * i, position.y, position.z);
            }
            else
            {
                position = new Vector3(position.x, -(leftOffest + width * i), position.z);
            }
            GameObject go_item = (GameObject)GameObject.Instantiate(guiBagItem);  
                                        
            go_item.transform.parent =tf;                    
            go_item.transform.localPosition =position;
            go_item.transform.localScale = Vector3.one;  
            go_item.transform.GetComponent<GuiBagItem>().SetIcon(string.Empty);
            items[i] = go_item.transform.GetComponent<GuiBagItem>();
        }
        return items;
    }
    /// <summary>
    /// 创建矩形背包格子数组
    /// </summary>
    /// <param name="tf">父对象</param>
    /// <param name="column">列数</param>
    /// <param name="width">间距：宽</param>
    /// <param name="row">行数</param>
    /// <param name="height">间距：高</param>
    public GuiBagItem[] CreateGuiBagItems(Transform tf, int column, float width, int row, float height)
    {
        // Fills row by row from the parent origin, rightward along x and downward along y. Each
        // slot is stored at index i * column + j, so with 4 columns the slot in row 1, column 2
        // lands at index 6 and position (2 * width, -height).
        GuiBagItem[] items = new GuiBagItem[row * column];
        Vector3 position = Vector3.zero;

        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < column; j++)
            {              

                GameObject go_item = (GameObject)GameObject.Instantiate(guiBagItem);                
                go_item.transform.parent = tf;
                position.x = width * j;
                position.y = -height * i;                      
                
                go_item.transform.localPosition = position;
                go_item.transform.localScale = Vector3.one;
                go_item.transform.GetComponent<GuiBagItem>().SetIcon(string.Empty);
                items[i * column + j] = go_item.transform.GetComponent<GuiBagItem>();
            }
        }
        return items;
    }
}
