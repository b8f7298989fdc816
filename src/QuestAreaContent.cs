/*
 * Lists quest areas from DataManager. When an area with an id is tapped, it plays the button sound
 * and opens the school list for that area, with this screen set as the sender. ContentActive
 * builds the list with selectedNode as the tap callback, and ContentDeactive tears the list down
 * before calling the base class.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestAreaContent : NLContents
{
    [SerializeField]
    private ListContent listContent;

	#region Active/Deactive
	public override void ContentActive(ContentsArgument arg = null)
	{
		base.ContentActive(arg);

		List<ListNodeData> dataList = Singleton<DataManager>.Instance.GetAreaNodeList();

        listContent.Active(contentType, dataList, selectedNode);
	}

	public override void ContentDeactive(ContentTypes nextContent)
	{
        listContent.Deactive();

		base.ContentDeactive(nextContent);
	}

    protected virtual void selectedNode(int itemCount, NodeController node)
	{
        Singleton<NLSoundManager>.Instance.SEButtonPlay();

        if (node is ListNodeController)
        {
            ListNodeController nodeController = node as ListNodeController;
            // Nodes whose Id has no value do nothing beyond the sound.
            if (nodeController.Id.HasValue)
            {
                // 学校一覧画面に遷移
                QuestSchoolArgument contentsArgument = new QuestSchoolArgument();
                contentsArgument.Sender = this.contentType;
                contentsArgument.AreaId = nodeController.Id.Value;

                Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.QuestSchool, contentsArgument);
            }
        }
	}
	#endregion

}
