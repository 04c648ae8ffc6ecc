/*
 * Queue of the crystal drops that the next enemy hits hand out: each entry holds the card it drops
 * and the memory IDs of its children, index naming the one in use.
 */
using System.Collections.Generic;

public static class EnemyCrystalManager
{
    public struct DropData
    {
        public PlayerCardData data;
        public int[] children;
        public int index;
    }

    public static readonly List<DropData> _nextDropDatas = new List<DropData>();

    public static DropData? GetFirstNextDropData(bool takeFromList)
    {
        if (_nextDropDatas.Count == 0)
        {
            return null;
        }
        DropData first = _nextDropDatas[0];
        if (takeFromList)
        {
            _nextDropDatas.RemoveAt(0);
        }
        return first;
    }

    public static List<DropData> GetNextDropDatas()
    {
        var datas = new List<DropData>(_nextDropDatas);
        _nextDropDatas.Clear();
        return datas;
    }
}
