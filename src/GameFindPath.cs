/*
 * Finds a four-direction route across a grid of objects, where a non-null cell is an obstacle. A
 * breadth-first flood from the start writes step counts into a parallel Node grid one wave at a
 * time, and stops as soon as a wave touches the target. A second pass walks back from the target
 * through neighbours of strictly lower cost until it reaches cost 0. The returned list runs from
 * target to start, and it is empty when the target is occupied or cannot be reached.
 */
using UnityEngine;
using System.Collections.Generic;

// 方块寻路
public class GameFindPath
{
    /// <summary>
    /// Search record for one cell. Cost is the step count from the start: 99 for a free cell not
    /// yet reached and -1 for an obstacle. Count marks a node already queued for the next wave.
    /// </summary>
    public class Node
    {
        // 坐标
        public int X;
        public int Y;
        // 距离
        public int Cost;

        public int Count;

        public Node(int x, int y, int cost)
        {
            this.X = x;
            this.Y = y;
            this.Cost = cost;
        }

        public void SetCost(int cost)
        {
            this.Cost = cost;
        }

    }
    
    /// <summary>
    /// start and target must lie inside objs, or the array lookups throw. Example: on an open row
    /// with start (0,0) and target (2,0), (1,0) gets cost 1, the wave from (1,0) meets the target,
    /// and the walk back returns (2,0), (1,0), (0,0).
    /// </summary>
    public static List<Vector2> FinPath(Object[,] objs, int start_X, int start_Y, int target_X, int target_Y)
    {
        List<Vector2> resultlist = new List<Vector2>();
        // 如果目标点有方块，无法到达
        if (objs[target_X, target_Y] != null)
        {
            return resultlist;
        }

        // 寻路
        Node[,] nodes = new Node[objs.GetLength(0), objs.GetLength(1)];
        for (int x = 0; x < nodes.GetLength(0); x++)
        {
            for (int y = 0; y < nodes.GetLength(1); y++)
            {
                if (objs[x, y] == null)
                    nodes[x, y] = new Node(x, y, 99);
                else
                    nodes[x, y] = new Node(x, y, -1);
            }
        }

        Node startNode = nodes[start_X, start_Y];
        Node targetNode = nodes[target_X, target_Y];

        // The start is set to 0 even if its cell holds an object, so the moving piece's own cell
        // does not block its search.
        startNode.SetCost(0);
        // tempList holds the wave being expanded and curList collects the next wave. findNode is
        // scratch space for the up to four in-bounds neighbours of one cell.
        List<Node> tempList = new List<Node>();
        List<Node> curList = new List<Node>();
        List<Node> findNode = new List<Node>();
       
        tempList.Add(startNode);
        Node forNode;
        bool isOk = false;
        
        while (tempList.Count > 0)
        {
            if (isOk)
            {
                break;
            }

            for (int i = 0; i < tempList.Count; i++)
            {
                if (isOk)
                {
                    break;
                }

                forNode = tempList[i];
                // Clearing the flag here lets this node be queued again only if a later wave gives
                // it a strictly lower cost.
                forNode.Count = 0;
                findNode.Clear();

                if (forNode.Y < nodes.GetLength(1) - 1)
                    findNode.Add(nodes[forNode.X, forNode.Y + 1]);

                if (forNode.Y > 0)
                    findNode.Add(nodes[forNode.X, forNode.Y - 1]);

                if (forNode.X > 0)
                    findNode.Add(nodes[forNode.X - 1, forNode.Y]);

                if (forNode.X < nodes.GetLength(0) - 1)
                {
                    findNode.Add(nodes[forNode.X + 1, forNode.Y]);
                }

                for (int k = 0; k < findNode.Count; k++)
                {
                    // Obstacles are skipped. The target test comes before any relaxation, so the
                    // target's own Cost stays 99 and the walk back starts by looking for any
                    // neighbour below 99.
                    if (findNode[k].Cost == -1)
                    {
                        continue;
                    }
                    else if (findNode[k] == targetNode)
                    {
                        isOk = true;
                        break;
                    }

                    // Only a strictly lower cost is written. Because free cells start at 99, a
                    // cell more than 98 steps away is never given a cost.
                    if (findNode[k].Cost > forNode.Cost + 1)
                    {
                        findNode[k].SetCost(forNode.Cost + 1);

                        if (findNode[k].Count == 0)
                        {
                            findNode[k].Count++;
                            curList.Add(findNode[k]);
                        }
                    }
                }
            }

            // Swaps waves. The outer loop ends when a wave queues no new cells (no route) or right
            // after isOk is set.
            tempList.Clear();
            tempList.AddRange(curList);
            curList.Clear();
        }

        // 可以到达
        if (isOk)
        {
            Node node = targetNode;
            // 添加向量方向
            while (true)
            {
                resultlist.Add(new Vector2(node.X, node.Y));
                
                if(node.Cost == 0)
                {
                    break;
                }

                // Neighbours are tried in the order up, down, left, right, and the first with a
                // non-negative, strictly lower cost is taken. Each step therefore lowers Cost, and
                // the walk ends at the start's 0.
                if (node.Y < nodes.GetLength(1) - 1 && nodes[node.X, node.Y + 1].Cost >= 0 && nodes[node.X, node.Y + 1].Cost < node.Cost)
                {
                    node = nodes[node.X, node.Y + 1];
                    continue;
                }
                else if (node.Y > 0 && nodes[node.X, node.Y - 1].Cost >= 0 && nodes[node.X, node.Y - 1].Cost < node.Cost)
                {
                    node = nodes[node.X, node.Y - 1];
                    continue;
                }
                else if (node.X > 0 && nodes[node.X - 1, node.Y].Cost >= 0 && nodes[node.X - 1, node.Y].Cost < node.Cost)
                {
                    node = nodes[node.X - 1, node.Y];
                    continue;
                }
                else if (node.X < nodes.GetLength(0) - 1 && nodes[node.X + 1, node.Y].Cost >= 0 && nodes[node.X + 1, node.Y].Cost < node.Cost)
                {
                    node = nodes[node.X + 1, node.Y];
                    continue;
                }

                // Reached only when a cell on the walk has no lower-cost neighbour: the cost grid
                // and the partial path are logged, and the partial list is returned.
                Debug.Log(string.Format("开始寻路  start({0},{1})  target({2},{3})",start_X,start_Y,target_X,target_Y));
                string str = string.Empty;
                // 打印地图矩阵
                for (int y = nodes.GetLength(0)-1; y >= 0; y--)
                {
                    str += y.ToString() + "  ";
                    for (int x = 0; x < nodes.GetLength(1); x++)
		            {
                        str += string.Format("{0,3}",nodes[x,y].Cost);
                    }
                    str += "\n";
                }
                Debug.Log(str);
                for (int  i = 0;  i < resultlist.Count;  i++)
                {
                    Debug.Log(resultlist[i]);
                }
                Debug.LogWarning("数据错误");
                break;
            }
            return resultlist;
        }
        // 不能到达
        return resultlist;
    }

}
