/*
 * Fills one row of choice toggles for an astrology entry. The row at barIndex takes ids from
 * unSureFuncId starting at barIndex*4, so with four objects, bar 1 uses ids 4 to 7. initData
 * computes the search data only when it is missing. reInitData recomputes it only in bar 0 and
 * clears each toggle before reinitialising it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class astrologySelectBar : MonoBehaviour
{
    [SerializeField] int barIndex;
    [SerializeField] astrologySelectObj[] obj;
    
    public void initData(int index)
    {
        searchArg Arg = Saver.searchData.FirstOrDefault(search => search.index == index);
        // Saver.calSearchData also stores its result in Saver.searchData.
        if (Arg == null || Arg.unSureFuncId == null)//未被初始化
            Arg = Saver.calSearchData(index); //计算 calSearchData自动缓存到Saver.searchData  后者是为了方便遍历初始化

        for(int i = 0; i < obj.Length; i++)
        {
            obj[i].init(Arg.unSureFuncId[i + barIndex * 4], index, barIndex);
        }
    }

    public void reInitData(int index)
    {
        searchArg Arg = Saver.searchData.FirstOrDefault(search => search.index == index);

        if (barIndex == 0) Arg = Saver.calSearchData(index);

        for (int i = 0; i < obj.Length; i++)
        {
            obj[i].clearObj();
            obj[i].init(Arg.unSureFuncId[i + barIndex * 4], index, barIndex);
        }
    }
}
