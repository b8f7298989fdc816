/*
 * Drives the diamond shop screen. It waits for in-app purchasing to be ready, asks for an age
 * category, lists the products, and runs a purchase. If IAP is not yet initialized, ContentActive
 * shows a loading panel, starts WaitIAPInitialize (which polls once a second), and requests
 * initialization. If that initialization fails, an error is shown and the player returns to the
 * previous screen. Without a ProductListArgument, the age verification panel is shown; its buttons
 * reopen this screen with the chosen category, and only then does the product list appear.
 * selectedNode enforces a monthly spending limit for categories 0 and 1, and isBuy together with
 * buyCoroutine keeps purchases to one at a time.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class ProductListContent : NLContents
{
	[SerializeField]
	private GameObject loadingPanel;

	[SerializeField]
	private PurchaseListContent listContent;

    [SerializeField]
    private GameObject ageVerification;

    private List<PurchaseListNodeData> nodeDataList = new List<PurchaseListNodeData>();
    /// <summary>
    /// Set only from a ProductListArgument. Null means no category has been chosen yet, so the
    /// verification panel is shown instead of the list.
    /// </summary>
    private int? ageCategory = null;
	/// <summary>
	/// True from the start of a purchase until BuyDiamond ends it. While it is set, selectedNode
	/// ignores taps, and ContentActive resets it.
	/// </summary>
	private bool isBuy = false;
	private Coroutine initializeCoroutine;
	private Coroutine buyCoroutine;

	private bool waitPurchase;

	public override void ContentActive(ContentsArgument arg)
	{
		base.ContentActive(arg);

		isBuy = false;

		// Both branches end in the same age-category check. The not-ready branch runs it inside
		// WaitIAPInitialize after polling.
		if (Singleton<IAPManager>.Instance.IsInitialized())
		{
			loadingPanel.SetActive(false);

			if (initializeCoroutine != null)
			{
				StopCoroutine(initializeCoroutine);
			}
			initializeCoroutine = null;

			if (arg is ProductListArgument)
            {
                var productArg = arg as ProductListArgument;

                ageCategory = productArg.AgeCategory;
                nodeDataList = Singleton<IAPManager>.Instance.GetPurchaseNodeList();
                listContent.Active(contentType, nodeDataList, selectedNode);
            }
            else
            {
                ageCategory = null;
                ageVerification.SetActive(true);
            }
		}
		else
		{
			// Any earlier wait is stopped, so only one poller runs at a time.
			if (initializeCoroutine != null)
			{
				StopCoroutine(initializeCoroutine);
			}

			loadingPanel.SetActive(true);
			initializeCoroutine = StartCoroutine(WaitIAPInitialize(arg));
			Singleton<IAPManager>.Instance.InitializeIAP(Singleton<DataManager>.Instance.GetProductList(), Singleton<DataManager>.Instance.ProductVersion, new IAPManager.OnInitializeCompleted(IAPInitializeCompletedHandler));
		}
	}

	/// <summary>
	/// Polls IsInitialized every second until it returns true or ContentDeactive stops this
	/// coroutine. It then does the same as ContentActive's ready path.
	/// </summary>
	private IEnumerator WaitIAPInitialize(ContentsArgument arg)
	{
		while (!Singleton<IAPManager>.Instance.IsInitialized())
		{
			yield return new WaitForSeconds(1.0f);
		}

		loadingPanel.SetActive(false);

        if (arg is ProductListArgument)
        {
            var productArg = arg as ProductListArgument;

            ageCategory = productArg.AgeCategory;
            nodeDataList = Singleton<IAPManager>.Instance.GetPurchaseNodeList();
            listContent.Active(contentType, nodeDataList, selectedNode);
        }
        else
        {
            ageCategory = null;
            ageVerification.SetActive(true);
        }

		initializeCoroutine = null;
	}

	private void IAPInitializeCompletedHandler(bool success)
	{
		// Only failure is handled here. On success, WaitIAPInitialize sees IsInitialized and shows
		// the list.
		if (success == false)
		{
			NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow();
			window.ShowSingleButtonWindow("\n購入処理を開始できませんでした。\n", "OK", InitializeError);
		}
	}

	private void InitializeError()
	{
		//一つ前の画面に遷移
		Singleton<ContentsManager>.Instance.ReturnContents();
	}

	public override void ContentDeactive(ContentTypes nextContent)
	{
		nodeDataList.Clear();
        ageCategory = null;
        ageVerification.SetActive(false);
        listContent.Deactive();

		if (initializeCoroutine != null)
		{
			StopCoroutine(initializeCoroutine);
		}
		initializeCoroutine = null;
		loadingPanel.SetActive(false);

		// The loading overlay is stopped only when a purchase was running, because BuyDiamond is
		// what starts it.
		if (buyCoroutine != null)
		{
			Singleton<UIModalManager>.Instance.StopLoading();
			StopCoroutine(buyCoroutine);
		}
		buyCoroutine = null;

		base.ContentDeactive(nextContent);
	}

    /// <summary>
    /// Reopens this same screen with the chosen category in a ProductListArgument, so ContentActive
    /// takes the list branch.
    /// </summary>
    public void AgeVerificationButtonTapped(int category)
    {
        Singleton<NLSoundManager>.Instance.SEButtonPlay();

        var contentsArgument = new ProductListArgument();
        contentsArgument.Sender = contentType;
        contentsArgument.AgeCategory = category;

        Singleton<ContentsManager>.Instance.ShowContents(ContentTypes.ProductList, contentsArgument);
    }

    protected virtual void selectedNode(int itemCount, NodeController node)
	{
		Singleton<NLSoundManager>.Instance.SEButtonPlay();

		if (node is PurchaseListNodeController)
		{
			PurchaseListNodeController nodeController = node as PurchaseListNodeController;
			if (nodeController.Id.HasValue)
			{
                // The limit applies only when the product has a price and a category is known, and
                // only for categories 0 and 1. For example, category 0 caps at 5000: a
                // BillingAmount of 4500 plus a price of 600 gives 5100, which is refused. Category
                // 1 allows up to 20000.
                if (nodeController.Price.HasValue && ageCategory.HasValue)
                {
                    if (ageCategory.Value == 0 || ageCategory.Value == 1)
                    {
                        var limit = ageCategory == 0 ? 5000 : 20000;

                        if (Singleton<DataManager>.Instance.BillingAmount + nodeController.Price.Value > limit)
                        {
                            var window = Singleton<UIModalManager>.Instance.CreateModalWindow();
                            window.ShowSingleButtonWindow("\n今月の購入限度額を超えているため、\n購入することができません。", "戻る", AmountOver);
                            return;
                        }
                    }
                }

				// The limit check runs before this guard, so an over-limit tap still shows its
				// window while a purchase is running.
				if (isBuy == true)
				{
					return;
				}
				isBuy = true;
                buyCoroutine = StartCoroutine(BuyDiamond(nodeController.Id.Value));
			}
		}
    }

    protected void AmountOver()
    {
        Singleton<ContentsManager>.Instance.ReturnContents();
    }

    /// <summary>
    /// Checks version and maintenance first. It then buys only if GameManager allows purchases;
    /// otherwise it explains that diamonds can't be bought right now. The error path and the normal
    /// path clear isBuy and buyCoroutine, and the normal path then returns to the previous screen.
    /// </summary>
    private IEnumerator BuyDiamond(int id)
	{
		Singleton<UIModalManager>.Instance.StartLoadingAlpha(0.2f);
		IEnumerator versionMaintenanceCheck = Singleton<GameManager>.Instance.VersionMaintenance();
		yield return StartCoroutine(versionMaintenanceCheck);
		VersionMaintenanceResponse vmResponse = versionMaintenanceCheck.Current as VersionMaintenanceResponse;
		if (vmResponse.ChangeTitleScene == true) //タイトルに移行
		{
			Singleton<UIModalManager>.Instance.StopLoading();
			StartCoroutine(Singleton<GameManager>.Instance.ChangeScene("Title"));
			PurchaseCompletedHandler(false);
			yield break;
		}
		else if (vmResponse.IsError == true)
		{
			Singleton<UIModalManager>.Instance.StopLoading();
			PurchaseCompletedHandler(false);
			buyCoroutine = null;
			isBuy = false;
			yield break;
		}

		if (Singleton<GameManager>.Instance.PurchaseEnable)
		{
			// ageCategory has a value here because product nodes are listed only after a category
			// was chosen.
			IEnumerator purchase = Singleton<IAPManager>.Instance.BuyConsumable(id, ageCategory.Value);
            yield return StartCoroutine(purchase);
		}
		else
		{
			using (NLModalWindow window = Singleton<UIModalManager>.Instance.CreateModalWindow())
			{
				yield return StartCoroutine(window.ShowSingleButtonWindowEnumerator("\nただいまのお時間は、\nダイヤ購入をご利用いただけません。\n", "OK"));
			}
		}

		Singleton<UIModalManager>.Instance.StopLoading();
		PurchaseCompletedHandler(false);
		isBuy = false;
		buyCoroutine = null;

		//一つ前の画面に遷移
		Singleton<ContentsManager>.Instance.ReturnContents();
	}

	private void PurchaseCompletedHandler(bool success)
	{
		// BuyDiamond calls this with false on each of its exit paths.
		waitPurchase = false;
	}
}
