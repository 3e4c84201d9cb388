/*
 * Shop with two tabs: costumes and gem packs. Awake caches children by fixed paths under
 * UIP_Window and all objects tagged CharWindow. Init fills pack prices from iapManager and opens a
 * tab, and the costume tab restyles every window from costumeManager. Update copies the gem count
 * into the currency bar. OrganizeButtons, polled every 0.1 s, shows or hides the earn button as
 * rewarded ads become available. A costume purchase spends gems, equips the costume and sets the
 * block type with the same number. When the purchase is refused, the pack tab opens instead.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopCanvas : BaseCanvas
{
    public FadeControl darkPanelFade;

    /// <summary>
    /// 1 means the costume tab and 2 the pack tab, as set by the two tab handlers.
    /// </summary>
    private int activeTab = 1;

    private GameObject charsPanel;
    private GameObject charsPanelView;
    private GameObject charsPanelScroll;
    private GameObject packPanel;
    private GameObject packPanelView;
    public GameObject restoreButton;
    public GameObject earnButton;

	private Image charsButtonImage;
	private Image packButtonImage;	
	private Text charsButtonText;
    private Text packButtonText;
    private Text packBuyButton1Text;
    private Text packBuyButton2Text;
    private Text currencyText;

    /// <summary>
    /// FindGameObjectsWithTag returns only active objects, so windows that are inactive at Awake
    /// are not in this array.
    /// </summary>
    private GameObject[] charWindows;

    void Awake()
    {
        charWindows = GameObject.FindGameObjectsWithTag("CharWindow");
        currencyText = transform.FindChild("UIP_Window").FindChild("CurrencyBar").Find("Text").gameObject.GetComponent<Text>();

        charsPanel = transform.FindChild("UIP_Window").FindChild("CharsPanel").gameObject;
        charsPanelView = charsPanel.transform.FindChild("Panel").gameObject;
        charsPanelView.transform.localPosition = new Vector3(0, 0, 0);

        packPanel = transform.FindChild("UIP_Window").FindChild("PackPanel").gameObject;
        packPanelView = packPanel.transform.FindChild("Panel").gameObject;
        packPanelView.transform.localPosition = new Vector3(0, 0, 0);

        charsButtonImage = transform.FindChild("UIP_Window").FindChild("CharsButton").gameObject.GetComponent<Image>();
        charsButtonText = charsButtonImage.gameObject.transform.FindChild("Text").gameObject.GetComponent<Text>();

        packButtonImage = transform.FindChild("UIP_Window").FindChild("PackButton").gameObject.GetComponent<Image>();
        packButtonText = packButtonImage.gameObject.transform.FindChild("Text").gameObject.GetComponent<Text>();

        charsPanelScroll = transform.FindChild("UIP_Window").FindChild("CharsPanelScroll").gameObject;

        packBuyButton1Text = packPanelView.transform.FindChild("PackWindow1").FindChild("BuyButton").FindChild("Text").GetComponent<Text>();
        packBuyButton2Text = packPanelView.transform.FindChild("PackWindow2").FindChild("BuyButton").FindChild("Text").GetComponent<Text>();
        // Shown until Init writes the store price.
        packBuyButton1Text.text = "-";
        packBuyButton2Text.text = "-";
    }

    private void Start()
    {
        HideNow();
        earnButton.SetActive(false);
        // Keeps running while the shop is hidden; OrganizeButtons returns at once when inactive.
        InvokeRepeating("OrganizeButtons", 0, 0.1f);
	}

	public override void Show()
	{
        gameObject.SetActive(true);
        darkPanelFade.FadeIn(0.5f);
		base.Show();
	}

    /// <summary>
    /// panelID 1 opens costumes and 2 opens packs; any other value leaves the tabs as they are.
    /// isSilence is passed on to suppress the click sound.
    /// </summary>
    public void Init(int panelID, bool isSilence = false)
    {
        restoreButton.SetActive(false);
        if (GameManager.Current.iapManager.IsPackAlreadyUnlockedInDevice(1))
            packBuyButton1Text.gameObject.transform.parent.gameObject.SetActive(false);
        else
            packBuyButton1Text.text = GameManager.Current.iapManager.GetProductPriceText(1);
        if (GameManager.Current.iapManager.IsPackAlreadyUnlockedInDevice(2))
        {
            packBuyButton2Text.gameObject.transform.parent.gameObject.SetActive(false);
            // Unlocking pack 2 also removes pack 1's buy button.
            packBuyButton1Text.gameObject.transform.parent.gameObject.SetActive(false);
        }
        else
            packBuyButton2Text.text = GameManager.Current.iapManager.GetProductPriceText(2);
        switch (panelID)
        {
            case 1:
                CharsButton_Click(isSilence);
                break;
            case 2:
                PackButton_Click(isSilence);
                break;
        }
    }

    private void Update()
    {
        currencyText.text = "" + GameManager.Current.gemManager.GemCount;
    }

    private void OrganizeButtons()
    {
        if (!gameObject.activeSelf)
            return;
        // Acts only on a change of ad availability. The button starts at scale zero and
        // GUIAnimSystem animates it in, so the animation plays once per appearance.
        if (!earnButton.activeSelf && GameManager.Current.admobManager.IsIncentivizedAdAvailable())
        {
            earnButton.transform.localScale = Vector3.zero;
            earnButton.SetActive(true);
            GUIAnimSystem.Instance.MoveIn(earnButton.transform, true);
        }
        else if (earnButton.activeSelf && !GameManager.Current.admobManager.IsIncentivizedAdAvailable())
            earnButton.SetActive(false);
    }

    /// <summary>
    /// Every tab is reset to the inactive look first, then the chosen one is brightened. scroll may
    /// be null, as for the pack tab.
    /// </summary>
    private void ActivateTab(GameObject panel, GameObject scroll, Image btn, Text btnText, bool isSilence = false)
    {
        ClearAllTabs();

		btn.color = new Color(1, 1, 1, 1);
		btnText.color = new Color(1, 1, 1, 1);

        panel.SetActive(true);
        if (scroll != null)
            scroll.SetActive(true);

        if (!isSilence)
            GameManager.Current.soundManager.Play_Sound("butonClick", 0.4f);
    }

    private void ClearAllTabs()
    {
		charsPanel.SetActive(false);
        packPanel.SetActive(false);
        charsPanelScroll.SetActive(false);

		// Inactive tabs are dimmed to 0.5 grey, with text at 0.78.
		charsButtonImage.color = new Color(0.5f, 0.5f, 0.5f, 1);
		charsButtonText.color = new Color(0.78f, 0.78f, 0.78f, 1);
		packButtonImage.color = new Color(0.5f, 0.5f, 0.5f, 1);
		packButtonText.color = new Color(0.78f, 0.78f, 0.78f, 1);
    }

    private void PrepareCharMenu()
    {
        foreach (GameObject charWindow in charWindows)
        {
            // Parses the window name from index 10 onward. A 10-character prefix followed by "3"
            // gives 3. A non-numeric rest makes Convert.ToInt32 throw FormatException.
            int charID = Convert.ToInt32(charWindow.name.Substring(10));
            // Owned costumes lose the question background and buy button. The equipped one gets a
            // green background and the others blue. Unowned windows show their price on the buy
            // button.
            if (GameManager.Current.costumeManager.IsCostumeAvailable(charID))
            {
                charWindow.transform.FindChild("QuestionBackground").gameObject.SetActive(false);
                charWindow.transform.FindChild("CharButton").gameObject.SetActive(false);
                // Compares the costume enum cast to int with the window number, so costume values
                // and window numbers must line up.
                if ((int)GameManager.Current.costumeManager.PlayerCostumeType == charID)
                    charWindow.transform.FindChild("ItemBackground").GetComponent<Image>().color = Helpers.rgbColor(172, 221, 49, 255);
                else
                    charWindow.transform.FindChild("ItemBackground").GetComponent<Image>().color = Helpers.rgbColor(0, 190, 255, 255);
            }
            else
                charWindow.transform.FindChild("CharButton").transform.FindChild("Text").GetComponent<Text>().text = "" + GameManager.Current.costumeManager.GetCostumePrice(charID);
        }
    }

	public void CharsButton_Click(bool isSilence = false)
	{
		activeTab = 1;
		ActivateTab(charsPanel, charsPanelScroll, charsButtonImage, charsButtonText, isSilence);
        PrepareCharMenu();
    }

    public void PackButton_Click(bool isSilence = false)
    {
        activeTab = 2;
        ActivateTab(packPanel, null, packButtonImage, packButtonText, isSilence);
    }

    public void Close_Click()
	{
        GameManager.Current.soundManager.Play_Sound("butonClick", 0.4f);
        darkPanelFade.FadeOut(0.75f);
		Hide();
    }

    public void RestoreIAP_Click()
    {
        GameManager.Current.soundManager.Play_Sound("butonClick", 0.4f);
        GameManager.Current.iapManager.RestorePurchases();
    }

    public void BuyPack_Click(int packIndex)
    {
        GameManager.Current.soundManager.Play_Sound("butonClick", 0.4f);
        GameManager.Current.iapManager.Buy_Pack(packIndex);
    }

    public void EarnButton_Click()
    {
        GameManager.Current.admobManager.PlayIncentivizedAd(IncentivizedType.EarnCurrency);
    }

    public void BuyChar_Click(int charID)
    {
        // Needs enough gems and a costume not yet owned. Example: 120 gems and price 100 leave 20
        // gems, and the costume is bought and equipped. Too few gems or an owned costume opens the
        // pack tab, with its click sound.
        if (GameManager.Current.gemManager.GemCount >= GameManager.Current.costumeManager.GetCostumePrice(charID)  &&  !GameManager.Current.costumeManager.IsCostumeAvailable(charID))
        {
            GameManager.Current.gemManager.GemCount -= GameManager.Current.costumeManager.GetCostumePrice(charID);
            GameManager.Current.costumeManager.BuyCostume(charID);
            GameManager.Current.costumeManager.PlayerCostumeType = (CostumeType)charID;
            // The same number is cast to a block type, keeping the block look in step with the
            // costume.
            GameManager.Current.blockTypeManager.CurrentBlockType = (BlockType)charID;
            PrepareCharMenu();
            GameManager.Current.soundManager.Play_Sound("buy", 0.25f);
        }
        else
            PackButton_Click();
    }

    public void ChangeActiveChar_Click(int charID)
    {
        GameManager.Current.soundManager.Play_Sound("butonClick", 0.4f);
        // No ownership check is made here.
        GameManager.Current.costumeManager.PlayerCostumeType = (CostumeType)charID;
        GameManager.Current.blockTypeManager.CurrentBlockType = (BlockType)charID;
        PrepareCharMenu();
    }
}
