/*
 * Shows a help menu built from a fixed table of sixteen topics keyed 0 to 15. On activation each
 * entry becomes a list node whose id is the table key. When a node is selected, that id is looked
 * up again and the help window opens with the topic's asset name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Pairs the title shown in the help list with the asset name passed to HelpWindow.ShowHelp.
/// </summary>
public class HelpListData {
  public string Title;
  public string AssetName;

  public HelpListData(string title, string assetName) {
    Title = title;
    AssetName = assetName;
  }
}

public class HelpContent : NLContents {
  #region SerializeField
  [SerializeField] private ListContent listContent;
  [SerializeField] private HelpWindow helpWindow;
  #endregion

  private Dictionary<int, HelpListData> helpList;

  public HelpContent() {
    // Keys are consecutive from 0, and selectedNode relies on each list node's Id being one of
    // these keys.
    Dictionary<int, HelpListData> list = new Dictionary<int, HelpListData>();
    list.Add(0, new HelpListData("デッキ編成", "helpdeck"));
    list.Add(1, new HelpListData("合成１", "helpmixed"));
    list.Add(2, new HelpListData("合成２", "helpmixed2"));
    list.Add(3, new HelpListData("進化", "helpevolution"));
    list.Add(4, new HelpListData("属性", "helpattribute"));
    list.Add(5, new HelpListData("通常攻撃", "helpbattle1"));
    list.Add(6, new HelpListData("スキル攻撃", "helpbattle2"));
    list.Add(7, new HelpListData("フィーバータイム", "helpbattle3"));
    list.Add(8, new HelpListData("ギミックスラマー", "helpbattlegimmick"));
    list.Add(9, new HelpListData("ギミックスラマー２", "helpbattlegimmick2"));
    list.Add(10, new HelpListData("特殊スラマー", "helpbattleanotherslammer"));
    list.Add(11, new HelpListData("状態異常", "helpstatus"));
    list.Add(12, new HelpListData("状態異常２", "helpstatus2"));
    list.Add(13, new HelpListData("スロット１", "helpbattleslot1"));
    list.Add(14, new HelpListData("スロット２", "helpbattleslot2"));
    list.Add(15, new HelpListData("スロット３", "helpbattleslot3"));

    helpList = list;
  }

  #region implemented abstract members of NLContents
  public override void ContentActive(ContentsArgument arg = null) {
    base.ContentActive(arg);

    List<ListNodeData> nodeList = new List<ListNodeData>();

    foreach (var item in helpList) {
      // The table key is passed in the first two positions and the title in the third;
      // selectedNode later reads Id back as the key.
      ListNodeData node = new ListNodeData(item.Key, item.Key, item.Value.Title);
      nodeList.Add(node);
    }

    listContent.Active(contentType, nodeList, selectedNode);
  }

  public override void ContentDeactive(ContentTypes nextContent) {
    listContent.Deactive();
    base.ContentDeactive(nextContent);
  }
  #endregion

  protected virtual void selectedNode(int itemCount, NodeController node) {

    Singleton<NLSoundManager>.Instance.SEButtonPlay();

    // Ignores nodes of any other type, nodes with a null Id, ids not in the table and entries
    // whose asset name is empty or null; the button sound still plays first.
    if (node is ListNodeController) {
      ListNodeController castNode = node as ListNodeController;
      HelpListData data;
      if (castNode.Id != null && helpList.TryGetValue(castNode.Id.Value, out data) && !string.IsNullOrEmpty(data.AssetName)) {
        helpWindow.ShowHelp(data.AssetName);
      }
    }
  }
}
