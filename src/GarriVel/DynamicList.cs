/*
 * Lays out its children in a GridLayoutGroup, adding one with a fixed column count if the object
 * has none, and sizes cells from MySize and the child count. Call Initailize after children
 * change; ChildDelete destroys the active children and then calls it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GarriVel
{
    /// <summary>
    /// 스킬목록이나 인벤토리에 사용할수있는 가변 크기의 리스트이다 그리드 레이아웃으로 구성되어있다.
    /// </summary>
    public class DynamicList : MonoBehaviour
    {
        public Vector2 MySize;
        public int MinCollumn = 1;//ChangeEa 이하일때 몇열의 그리드 콘테이너를 이룰것인가
        public int SecondCollumn = 2;//ChangeEa 초과일때 몇열의 그리드 콘테이너를 이룰것인가

        /// <summary>
        /// With more than ChangeEa children the grid switches from MinCollumn to SecondCollumn
        /// columns; exactly ChangeEa children still use MinCollumn.
        /// </summary>
        public int ChangeEa = 5;//몇개일때 갯수에 따라 열이 나뉘어지도록 알고리즘을 조정할것인가

        /// <summary>
        /// 그리드 레이아웃을 반환한다 없으면 추가한다
        /// </summary>
        private GridLayoutGroup GridLayout
        {
            get
            {
                if (!GetComponent<GridLayoutGroup>())
                {
                    gameObject.AddComponent<GridLayoutGroup>();
                    GetComponent<GridLayoutGroup>().constraint = GridLayoutGroup.Constraint.FixedColumnCount;
                }
                return GetComponent<GridLayoutGroup>();
            }
        }


        public void Initailize()
        {
            if (transform.childCount > ChangeEa)
            {
                GridLayout.constraintCount = SecondCollumn;
                // Cells are a fifth of MySize.y tall in both cases and half of MySize.x wide here:
                // MySize (400, 500) with 6 children and ChangeEa 5 gives 200 by 100 cells.
                GridLayout.cellSize = new Vector2(MySize.x / 2,MySize.y / 5);
            }
            else
            {
                GridLayout.constraintCount = MinCollumn;
                GridLayout.cellSize = new Vector2(MySize.x,MySize.y / 5);
            }

            for(int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).localPosition = Vector3.zero;
                transform.GetChild(i).localScale = Vector3.one;
            }
        }

        public void ChildDelete()
        {
            List<GameObject> dlist = new List<GameObject>();
            // Only active children are destroyed; inactive ones stay under the object.
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).gameObject.activeSelf)
                {
                    dlist.Add(transform.GetChild(i).gameObject);
                }
            }
            for (int i = 0; i < dlist.Count; i++)
            {
                // Destroy waits for the end of the frame, so the child is taken off the list first
                // and Initailize no longer counts it.
                dlist[i].transform.SetParent(null);
                Destroy(dlist[i]);
            }

            Initailize();
        }
    }
}
