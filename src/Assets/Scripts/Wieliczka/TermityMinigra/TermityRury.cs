/*
 * Models a pipe network as nodes joined by lines and answers whether water reaches a given end
 * node. A start node uses the line with its own index. Any other node picks the line at its
 * TermityZawor's ValveState. IsActive needs all of nodes 0, 1 and 2 to reach destId, and it clears
 * isVisted before each search.
 */
using UnityEngine;

public class TermityRury : MonoBehaviour
{

    [System.Serializable]
    public class PipeNode
    {
        [HideInInspector]
        public bool isVisted;
        public TermityZawor valve;
        public bool isEnd;
        public bool isStart;
        public int[] lines;
    }

    [System.Serializable]
    public class PipeLine
    {
        public int[] nodes;
    }

    public PipeNode[] nodes;
    public PipeLine[] lines;

    public bool IsActive(int destId)
    {
        bool[] b = new bool[3];
        for (int i = 0; i < 3; i++)
        {
            for (int a = 0; a < nodes.Length; a++)
            {
                nodes[a].isVisted = false;
            }
            if (CheckPipe(i, destId) == true)
            {
                b[i] = true;
            }
            else
            {
                b[i] = false;
            }
        }
        return b[0] == true && b[1] == true && b[2] == true;
    }

    /// <summary>
    /// Depth-first search in which the visited flag stops loops. A line with more than two nodes is
    /// a three-way junction, so the search goes into both nodes other than id and succeeds if
    /// either one does. A two-node line continues into whichever end is not id. Reaching an end
    /// node succeeds only when it is destId.
    /// </summary>
    public bool CheckPipe(int id, int destId)
    {
        if (nodes[id].isVisted == true)
        {
            return false;
        }
        nodes[id].isVisted = true;
        if (nodes[id].isEnd == false)
        {
            int a;
            if (nodes[id].isStart == false)
            {
                a = nodes[id].lines[nodes[id].valve.ValveState];
            }
            else
            {
                a = id;
            }
            if (lines[a].nodes.Length > 2)
            {
                bool[] bools = new bool[2];
                int num = 0;
                for (int i = 0; i < 3; i++)
                {
                    if (lines[a].nodes[i] != id)
                    {
                        bools[num] = CheckPipe(lines[a].nodes[i], destId);
                        num++;
                    }
                }
                return bools[0] == true || bools[1] == true;
            }
            if (lines[a].nodes[0] != id)
            {
                return CheckPipe(lines[a].nodes[0], destId);
            }
            else
            {
                return CheckPipe(lines[a].nodes[1], destId);
            }
        }
        else if (id == destId)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

}
