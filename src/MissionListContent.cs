/*
 * Lists missions filtered by a completed/not-completed flag kept in DataManager. Activation reads
 * the flag, labels the filter button and loads the matching nodes. Tapping the filter stores the
 * flipped flag and shows this content again, so activation rebuilds the list from the new value.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MissionListContent : NLContents {
  [SerializeField] private MissionPageListContent listContent;
  [SerializeField] private Button filterButton;
  [SerializeField] private Text buttonText;
  [SerializeField] private Sprite completeImage;
  [SerializeField] private Sprite notCompleteImage;

  /// <summary>
  /// A local copy of the stored filter, read on each activation; it decides the node list, the
  /// button label and the button sprite.
  /// </summary>
  private bool isComplete;

  #region implemented abstract members of NLContents

  public override void ContentActive(ContentsArgument arg = null) {
    base.ContentActive(arg);
    isComplete = Singleton<DataManager>.Instance.FilterMissionListComplete;
    SetFilterButton();

    List<MissionPageListNodeData> nodeList = Singleton<DataManager>.Instance.GetMissionNodeList(isComplete);
    listContent.Active(nodeList, contentType, selectedNode);
  }

  public override void ContentDeactive(ContentTypes nextContent) {
    listContent.Deactive();
    base.ContentDeactive(nextContent);
  }
  #endregion

  protected virtual void selectedNode(int itemCount, NodeController node) {

  }

  public void FilterButtonTapped() {
    Singleton<NLSoundManager>.Instance.SEButtonPlay();
    Singleton<DataManager>.Instance.UpdateMissionListFilter(!isComplete);
    // The flag is stored before reshowing, because ContentActive reads it back from DataManager
    // rather than from this field.
    Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.MissionList, null, true);
  }

  protected void SetFilterButton() {
    // The label names the view the tap will switch to, the opposite of what is currently shown.
    buttonText.text = isComplete ? "未達成表示" : "達成済表示";
    filterButton.image.sprite = isComplete ? completeImage : notCompleteImage;
  }
}
