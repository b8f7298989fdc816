/*
 * Holds one area's order, ID, release flag, master record and schools, built either from a parsed
 * JSON dictionary or through the constructor. DeserializeResponse fills the ID, the flag and a
 * school list, numbering schools by position. AreaDataCopy clones the schools through
 * SchoolDataCopy, and CompareByIndex orders areas for sorting. AllQuestClear reports whether every
 * school reports all its quests cleared.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class AreaData
{
    protected int index;
    protected int areaID;
    protected bool isRelease;
    protected Entity_AreaMaster.Param masterData;
    protected List<SchoolData> schoolList = new List<SchoolData>();

    //==============================================================================
    // プロパティ
    //==============================================================================
    public AreaData() { }

    /// <summary>
    /// The school list is stored by reference, so later changes to the caller's list show up here.
    /// </summary>
    public AreaData(int index, int areaId, bool isRelease, List<SchoolData> schoolList, Entity_AreaMaster.Param masterData)
    {
        this.index = index;
        areaID = areaId;
        this.isRelease = isRelease;
        this.schoolList = schoolList;
        this.masterData = masterData;
    }

    /// <summary>
    /// 順番
    /// </summary>
    public int Index { get { return index; } }

    /// <summary>
    /// エリアID
    /// </summary>
    public int AreaID { get { return areaID; } }

    /// <summary>
    /// 解除状態
    /// </summary>
    public bool IsRelease { get { return isRelease; } }

    /// <summary>
    /// スクールリスト
    /// </summary>
    public List<SchoolData> SchoolList { get { return schoolList; } }

    public Entity_AreaMaster.Param MasterData { get { return masterData; } }


    //==============================================================================
    // メソッド
    //==============================================================================

    /// <summary>
    /// レスポンス解析
    /// </summary>
    /// <param name="dic"></param>
    /// <param name="index"></param>
    public virtual bool DeserializeResponse(Dictionary<string, object> dic, int index)
    {
        if (dic == null)
        {
            return false;
        }

        // The index comes from the caller, not from the JSON. It is set before any key is checked,
        // so it changes even when parsing fails.
        this.index = index;
        if (!JsonConverter.TryParseInt(dic, "area_id", out areaID))
        {
            return false;
        }

        if (!JsonConverter.TryParseBool(dic, "release_flag", out isRelease))
        {
            return false;
        }

        bool isSuccess = true;

        // The list is replaced first, and on a failed school the schools parsed before it stay in
        // it. A "school" value that is present but not an array leaves the list empty and still
        // returns true, while a missing key returns false.
        schoolList = new List<SchoolData>();
        if (dic.ContainsKey("school"))
        {
            IList schoolArray = dic["school"] as IList;
            if (schoolArray != null)
            {
                int schoolIndex = 0;
                foreach (var schoolValue in schoolArray)
                {
                    SchoolData school = new SchoolData();
                    if (school.DeserializeResponse(schoolValue as Dictionary<string, object>, schoolIndex))
                    {
                        schoolList.Add(school);
                        // Only successful schools advance the counter, so the kept schools are
                        // numbered 0, 1, 2 in array order.
                        schoolIndex += 1;
                    }
                    else
                    {
                        isSuccess = false;
                        break;
                    }
                }
            }
        }
        else
        {
            isSuccess = false;
        }

        return isSuccess;
    }

    /// <summary>
    /// データをコピーして新規インスタンスを生成
    /// </summary>
    /// <returns></returns>
    public AreaData AreaDataCopy(Entity_AreaMaster.Param masterData)
    {
        // Schools whose copy comes back null are dropped, so the copy can hold fewer schools than
        // this area.
        List<SchoolData> copyList = new List<SchoolData>();
        foreach (var school in schoolList)
        {
            var copy = school.SchoolDataCopy();
            if (copy != null)
            {
                copyList.Add(copy);
            }
        }

        // The master data comes from the argument, not from this instance's own field.
        return new AreaData(index, areaID, isRelease, copyList, masterData);
    }

    /// <summary>
    /// エリア解放フラグ更新
    /// </summary>
    /// <param name="isRelease"></param>
    public void UpdateIsRelease(bool isRelease)
    {
        this.isRelease = isRelease;
    }

    /// <summary>
    /// 降順に index でソートする
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public static int CompareByIndex(AreaData x, AreaData y)
    {
        // Null areas sort before non-null ones.
        if (x == null && y == null)
        {
            return 0;
        }
        else if (x == null)
        {
            return -1;
        }
        else if (y == null)
        {
            return 1;
        }
        
        // The arguments are swapped to sort by Index descending, so Index 3 sorts before Index 1.
        // Equal indexes fall back to AreaID ascending, so AreaID 5 comes before AreaID 7.
        int index = y.Index.CompareTo(x.Index);
        if (index == 0)
        {
            return x.AreaID.CompareTo(y.AreaID);
        }

        return index;
    }

    /// <summary>
    /// 全クエストをクリアしているか
    /// </summary>
    /// <returns></returns>
    public bool AllQuestClear()
    {
        if (schoolList == null)
        {
            return true;
        }

        // An empty school list also counts as all cleared, since Exists finds nothing.
        return !schoolList.Exists((x) => { return !x.AllQuestClear(); });
    }
}
