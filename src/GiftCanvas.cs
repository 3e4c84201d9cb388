/*
 * Runs a timed free-gift popup whose progress is kept between sessions through the data manager as
 * a gift count, the last gift time and an opened flag. Show calls Init, which reads network time
 * and picks state 0 (ready), 3 (cooldown) or 4 (time unreliable). In state 0 Init also picks a
 * gift at once, increments the count and stamps the time. A click in state 0 blows the box apart
 * and moves to state 1; AnimationDelay moves to state 2 after one second, and the next click pays
 * gems and closes. Update also runs the countdown text, and FixedUpdate bobs the gifts and spins
 * the closed box.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class GiftCanvas : BaseCanvas
{
    public FadeControl darkPanelFade;

    private Text openText;
    private Text continueText;
    private Text nextGiftTimeText;
    private Text notAvailableText;

    private Rigidbody giftTopRb;
    private Rigidbody giftDownRb;
    private Rigidbody giftsRb;

    private ParticleSystem konfetiParticle;
    private ParticleSystem shineParticle;
    private ParticleSystem giftCollectParticle;

    private Image notAvailableImage;

    //Visuals
    private float moveLength = 0.005f;
    private float moveRange = 0.65f;
    private int direction = 1;
    public List<GameObject> GiftList;

    //Values to store and track state
    private float currentMovement;
    /// <summary>
    /// State 1 ignores clicks until AnimationDelay sets state 2, so the reward cannot be collected
    /// during the opening animation.
    /// </summary>
    private int stateFlag; //--1: Nothing,0:BoxReady, 1:GiftOpening, 2:GiftPrice, 3: GiftCooldown, //4:GiftPassed
    /// <summary>
    /// Index into GiftList chosen by SelectGift. CollectGiftPrice maps it to a gem amount, and any
    /// index outside 0 to 11 pays nothing.
    /// </summary>
    private int selectedGiftIndex = -1;
    /// <summary>
    /// Starts true, so no reward is paid until Init reaches the ready state and clears it.
    /// CollectGiftPrice sets it back, which allows one payout per opening.
    /// </summary>
    private bool giftGiven = true;

    /// <summary>
    /// Network time cached by GetCurrentStateFlag and then advanced locally by Update each frame,
    /// so the countdown does not query the network again.
    /// </summary>
    private DateTime now;
    /// <summary>
    /// Seconds since Show. Close is ignored until this passes 0.5, and Close sets it to -31, so
    /// further closes are ignored for about 31.5 seconds unless Show resets it.
    /// </summary>
    private float showTime;

    //Storage and restore visual data
    private TimeSpan NextGiftInterval
    {
        // The cooldown grows with the number of gifts already given: 15 s before the first, then 5
        // min, 15 min, 30 min, 1 h, and 6 h from the fifth gift on. Because SelectGift increments
        // the count when a gift is shown, the countdown after opening the first gift uses 5 min.
        get
        {
                    switch (givenGiftCount)
                    {
                        case 0:
                            return TimeSpan.FromSeconds(15);
                        case 1:
                            return TimeSpan.FromMinutes(5);
                        case 2:
                            return TimeSpan.FromMinutes(15);
                        case 3:
                            return TimeSpan.FromMinutes(30);
                        case 4:
                            return TimeSpan.FromHours(1);
                        default:
                            return TimeSpan.FromHours(6);
                    }
        }
    }
    public DateTime lastGivenGiftDate
    {
        // When no date is stored, the getter stores and returns the current UTC time, so on first
        // use the first gift becomes ready 15 seconds later.
        get
        {
            DateTime dt = GameManager.Current.dataManager.GetDate("lastGivenGiftDate", default(DateTime));
            if (dt.Equals(default(DateTime)))
            {
                dt = DateTime.UtcNow;
                lastGivenGiftDate = dt;
            }
            return dt;
        }
        set
        {
            GameManager.Current.dataManager.SetDate("lastGivenGiftDate", value, true);
        }
    }
    /// <summary>
    /// Persisted gift count, 0 when absent. It picks the cooldown, and at 0 it forces the first
    /// gift choice.
    /// </summary>
    public int givenGiftCount
    {
        get
        {
            int value = GameManager.Current.dataManager.GetInt("givenGiftCount", 0);
            return value;
        }
        set
        {
            GameManager.Current.dataManager.SetInt("givenGiftCount", value);
        }
    }
    /// <summary>
    /// Persisted flag that Init sets to true each time the canvas is shown.
    /// </summary>
    public bool giftCanvasOpened
    {
        get
        {
            return GameManager.Current.dataManager.GetBool("giftCanvasOpened", false);
        }
        set
        {
            GameManager.Current.dataManager.SetBool("giftCanvasOpened", value);
        }
    }
    /// <summary>
    /// Compares against device UTC time rather than the network time Init uses, so it can disagree
    /// with the state Init computes. HomeCanvas uses it to light the gift button, and reading it
    /// may store a date through lastGivenGiftDate.
    /// </summary>
    public bool isGiftReady
    {
        get
        {
            bool ready = false;
            if (lastGivenGiftDate + NextGiftInterval < DateTime.UtcNow)
            {
                ready = true;
            }
            return ready;
        }
    }

    void Awake()
    {
        // Each lookup walks fixed child names, so a renamed or missing child makes .gameObject
        // throw here.
        giftTopRb = transform.FindChild("UIP_Window").FindChild("realgift").FindChild("TopParts").gameObject.GetComponent<Rigidbody>();
        giftDownRb = transform.FindChild("UIP_Window").FindChild("realgift").FindChild("DownParts").gameObject.GetComponent<Rigidbody>();
        giftsRb = transform.FindChild("UIP_Window").FindChild("Gifts").gameObject.GetComponent<Rigidbody>();
        openText = transform.FindChild("UIP_Window").FindChild("OpenText").gameObject.GetComponent<Text>();
        continueText = transform.FindChild("UIP_Window").FindChild("ContinueText").gameObject.GetComponent<Text>();
        nextGiftTimeText = transform.FindChild("UIP_Window").FindChild("NextGiftTimeText").gameObject.GetComponent<Text>();
        notAvailableText = transform.FindChild("UIP_Window").FindChild("NotAvailableText").gameObject.GetComponent<Text>();
        konfetiParticle = transform.FindChild("PFX_Fireworks").gameObject.GetComponent<ParticleSystem>();
        shineParticle = transform.FindChild("UIP_Window").FindChild("Gifts").FindChild("PFX_StageLight").gameObject.GetComponent<ParticleSystem>();
        giftCollectParticle = transform.FindChild("UIP_Window").FindChild("Gifts").FindChild("PFX_GiftCollect").gameObject.GetComponent<ParticleSystem>();
        notAvailableImage = transform.FindChild("UIP_Window").FindChild("NotAvailable").gameObject.GetComponent<Image>();

    }

    // Use this for initialization
    void Start()
    {
        HideNow();
    }

    // Intialize visuals
    private void Init()
    {
        // Show calls Init before fading in. Init resets the box, texts and animation values, then
        // enables only the elements that belong to the state computed below.
        giftCanvasOpened = true;

        //Init visual values
        currentMovement = 0.0f;
        direction = 1;
        selectedGiftIndex = -1;

        //Top & Down parts of gift box initialize
        giftTopRb.gameObject.SetActive(false);
        giftDownRb.gameObject.SetActive(false);

        // Turning gravity off and clearing velocities stops pieces thrown in an earlier opening;
        // FixedUpdate puts them back in place while the state is 0.
        giftTopRb.useGravity = false;
        giftDownRb.useGravity = false;

        giftTopRb.velocity = Vector3.zero;
        giftTopRb.angularVelocity = Vector3.zero;

        giftDownRb.velocity = Vector3.zero;
        giftDownRb.angularVelocity = Vector3.zero;

        giftTopRb.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        giftDownRb.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

        //Notification text disable
        openText.gameObject.SetActive(false);

        //Notification text disable
        continueText.gameObject.SetActive(false);

        //Time notification text disable
        nextGiftTimeText.gameObject.SetActive(false);

        //Not available text disable
        notAvailableText.gameObject.SetActive(false);

        //Disable notification image
        notAvailableImage.gameObject.SetActive(false);

        //Get flag
        stateFlag = GetCurrentStateFlag();

        //Clear gift boxes behind on canvas
        ClearGifts();

        //state GIFT READY
        if (stateFlag == 0)
        {
            //Activate Top and Down of gift boxes

            giftTopRb.gameObject.SetActive(true);
            giftDownRb.gameObject.SetActive(true);

            //Activate OPEN text notification
            openText.gameObject.SetActive(true);

            //Activate particle
            shineParticle.Play();

            //Gift status to not given
            giftGiven = false;

            //Select gift from visuals
            SelectGift();
        }
        else if (stateFlag == 3) //state GIFT COOLDOWN
        {
            //NextGiftTime notification on
            nextGiftTimeText.gameObject.SetActive(true);

            //Continue text active
            continueText.gameObject.SetActive(true);

            //Not available notification active
            notAvailableImage.gameObject.SetActive(true);

            //Off particle
            shineParticle.Stop();
            // Clear also removes particles already emitted, not just further emission.
            shineParticle.Clear();
        }
        else if (stateFlag == 4) //state GIFT PASSED
        {
            //Continue text notification
            continueText.gameObject.SetActive(true);

            //Not available text notification
            notAvailableText.gameObject.SetActive(true);

            //Not available notification active
            notAvailableImage.gameObject.SetActive(true);

            //Off particle
            shineParticle.Stop();
            shineParticle.Clear();
        }
    }

    // Get current state flag
    private int GetCurrentStateFlag()
    {
        // A network time earlier than 1950 is taken as unreliable and gives state 4, so no gift
        // can be opened. Otherwise the gift is ready once the stored time plus the interval for
        // the current count has passed, e.g. a stored 12:00 with count 2 is ready after 12:15.
        int flag = -1;
        //Get network time and cache it in "now" value
        now = Helpers.GetNetworkTime();

        //Time is not reliable if its before 01.01.1950 or local time is not correct
        if (now < new DateTime(1950, 1, 1, 0, 0, 0, DateTimeKind.Utc))
        {
            flag = 4;    //Gift time not reliable, so Gift Passed
        }
        //Gift given time passed enough, so new gift is READY
        else if (now > lastGivenGiftDate + NextGiftInterval)
        {
            flag = 0; //Gift OPENABLE
        }
        else //gift COOLDOWN
        {
            flag = 3; //Gift COOLDOWN mode
        }

        return flag;
    }

    // Clear all gift boxes in canvas
    private void ClearGifts()
    {
        // Hides every gift model, so only the one SelectGift enables is shown.
        foreach (GameObject lo in GiftList)
        {
            lo.SetActive(false);
        }
    }

    // Select and activate a gift from visual gift boxes
    private void SelectGift()
    {
        // The first gift is always index 10 (200 gems). Later gifts are drawn uniformly over the
        // whole list, since the int form of Random.Range excludes the upper bound. The count is
        // incremented and the date stamped as soon as the box is shown, so closing without opening
        // still starts the next cooldown.
        if (givenGiftCount == 0)
        {
            selectedGiftIndex = 10;
        }
        else
        {
            //Get a random gift index
            selectedGiftIndex = UnityEngine.Random.Range(0, GiftList.Count);
        }

        //Get gameobject from gifts list as random index
        GameObject gift = GiftList[selectedGiftIndex];

        //Activate
        gift.SetActive(true);

        //increase total given gift count
        givenGiftCount++;

        //Save gift time
        lastGivenGiftDate = now;
    }

    // Given gift and give reward to player
    private void CollectGiftPrice()
    {
        //Give the reward according to gift index
        if (giftGiven) return;
        // Set before paying, so a second continue click cannot pay twice.
        giftGiven = true;

        // Pays 75 gems for indexes 0 to 1, 100 for 2 to 4, 125 for 5 to 7, 150 for 8 to 9, 200 for
        // 10 and 250 for 11.
        switch (selectedGiftIndex)
        {
            case 0:
                GameManager.Current.gemManager.GemCount += 75;
                break;
            case 1:
                GameManager.Current.gemManager.GemCount += 75;
                break;
            case 2:
                GameManager.Current.gemManager.GemCount += 100;
                break;
            case 3:
                GameManager.Current.gemManager.GemCount += 100;
                break;
            case 4:
                GameManager.Current.gemManager.GemCount += 100;
                break;
            case 5:
                GameManager.Current.gemManager.GemCount += 125;
                break;
            case 6:
                GameManager.Current.gemManager.GemCount += 125;
                break;
            case 7:
                GameManager.Current.gemManager.GemCount += 125;
                break;
            case 8:
                GameManager.Current.gemManager.GemCount += 150;
                break;
            case 9:
                GameManager.Current.gemManager.GemCount += 150;
                break;
            case 10:
                GameManager.Current.gemManager.GemCount += 200;
                break;
            case 11:
                GameManager.Current.gemManager.GemCount += 250;
                break;
        }
    }

    public override void Show()
    {
        gameObject.SetActive(true);
        Init();
        darkPanelFade.FadeIn(0.5f);
        base.Show();
        // showTime is reset last, so the half-second close guard starts from this call.
        showTime = 0;
    }


    void Update()
    {
        showTime += Time.deltaTime;
        //Mouse left button clicked
        if (Input.GetMouseButtonDown(0))
        {
            // Any left click or tap anywhere on screen advances the popup; no button is needed.
            switch (stateFlag)
            {
                //user open the gift
                case 0:
                    stateFlag = 1; //state openning

                    //ACTIVATE gravity of top and down part of box
                    giftTopRb.useGravity = true;
                    giftDownRb.useGravity = true;

                    // Each explosion centre sits below and to the side of its half, pushing the
                    // lid and base up and apart. With radius 0 the full force of 33 applies
                    // regardless of distance.
                    giftTopRb.AddExplosionForce(33f, giftTopRb.transform.position + new Vector3(0.6f, -1, 0.1f), 0.0f, 1);

                    giftDownRb.AddExplosionForce(33f, giftDownRb.transform.position + new Vector3(0.1f, -1, 0.1f), 0.0f, 1);
                    GUIAnimSystem.Instance.MoveOut(openText.gameObject.transform, true);

                    openText.gameObject.SetActive(false);
                    openText.transform.localScale = new Vector3(0, 0, 0);

                    //Gift particle effect activate
                    if (!giftCollectParticle.isPlaying)
                    {
                        giftCollectParticle.Play();
                    }

                    konfetiParticle.Play();

                    // Starts the one-second wait that moves the popup to the continue state.
                    StartCoroutine("AnimationDelay", 1f);

                    GameManager.Current.soundManager.Play_Sound("buy", 0.25f);
                    break;

                //GIFT CONTINUE PRESSED
                case 2:
                    //Collect given gift
                    CollectGiftPrice();
                    //Close
                    Close();
                    break;

                //INFO CONTINUE PRESSED
                case 3:
                // In cooldown or unreliable-time states any click closes the popup once 0.5 s have
                // passed since Show.
                case 4:
                    //Close
                    Close();
                    break;
            }

        }

        //Refresh timer text
        now += TimeSpan.FromSeconds(Time.deltaTime);

        // Counts down to the next gift from the locally advanced network time, clamped at zero.
        // The c format gives hh:mm:ss followed by fractions, which is cut to 8 characters, e.g.
        // 00:14:59.6 shows 00:14:59.
        if (nextGiftTimeText.gameObject.activeSelf)
        {
            TimeSpan span = lastGivenGiftDate + NextGiftInterval - now;
            if (span <= TimeSpan.Zero)
            {
                span = TimeSpan.Zero;
            }
            nextGiftTimeText.text = "Next Gift: " + String.Format("{0:c}", span).Substring(0, 8);
        }
    }

    // Close gift canvas
    private void Close()
    {
        // Ignores a close within half a second of Show, so an early click does not dismiss the
        // popup at once.
        if (showTime < 0.5f) return;
        showTime = -31f;
        if (giftCollectParticle.isPlaying)
        {
            giftCollectParticle.Stop();
        }

        konfetiParticle.Stop();

        darkPanelFade.FadeOut(0.5f);
        Hide();
    }

    // Gift collection delay coroutine
    private IEnumerator AnimationDelay(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        // Restamps the gift time after the opening delay, so the countdown runs from the opening
        // rather than from when the popup appeared.
        lastGivenGiftDate = now;

        //Change gift mode to CONTINUE state
        stateFlag = 2;
        continueText.gameObject.SetActive(true);
        // Both texts take their RGB from nextGiftTimeText and start at alpha 0 before MoveIn
        // animates them.
        continueText.color = new Color(
            nextGiftTimeText.color.r,
            nextGiftTimeText.color.g,
            nextGiftTimeText.color.b,
            0
        );
        GUIAnimSystem.Instance.MoveIn(continueText.gameObject.transform, true);
        
        nextGiftTimeText.gameObject.SetActive(true);
        nextGiftTimeText.color = new Color(
            nextGiftTimeText.color.r,
            nextGiftTimeText.color.g,
            nextGiftTimeText.color.b,
            0
        );
        GUIAnimSystem.Instance.MoveIn(nextGiftTimeText.gameObject.transform, true);

        

    }

    void FixedUpdate()
    {
        //Box and gifts movement effects
        currentMovement = Mathf.Lerp(currentMovement, moveRange * direction, Time.deltaTime * 0.55f);
        if (Mathf.Abs(currentMovement) >= moveRange * 0.5f)
        {
            direction *= -1;
        }


        // As currentMovement swings about ±0.325, the gifts' y runs from about -66 to -14.
        giftsRb.transform.localPosition = new Vector3(0, -40 + currentMovement * 80, 0);

        switch (stateFlag)
        {
            case 0:

                Quaternion targetRotation = Quaternion.Euler(new Vector3(0, 60, 0) * Time.deltaTime);
                giftTopRb.transform.localPosition = new Vector3(0, 0 + currentMovement, 0);
                // While the box is closed, each half spins 60 degrees per second about y. Once it
                // is opened, physics moves the pieces and this case no longer applies.
                giftTopRb.transform.localRotation = Quaternion.Euler(0,
                    ((giftTopRb.transform.localRotation.eulerAngles.y) + 60 * Time.deltaTime), 0);

                giftDownRb.transform.localPosition = new Vector3(0, 0 + currentMovement, 0);
                giftDownRb.transform.localRotation = Quaternion.Euler(0,
                    ((giftDownRb.transform.localRotation.eulerAngles.y) + 60 * Time.deltaTime), 0);
                break;

            case 1:
                break;
        }

    }



}
