/*
 * Runs a dice bet: the player picks a face from 1 to 6 on six toggles and enters a stake, and
 * BtnClick(0) checks the stake and starts a roll. BeginRandom fixes the final face and the number
 * of animation steps up front. While playstate is DuBoState_ing, Update shows a random face every
 * 0.1 s; on the last step it shows the fixed face, settles the bet and moves to DuBoState_end. A
 * match pays four times the stake and a miss deducts the stake.
 */
using UnityEngine;
using UnityEngine.UI;

public class DuBoUI : MonoBehaviour , IUIManager
{
    [SerializeField]
    Text titletext;
    [SerializeField]
    Text destext;
    [SerializeField]
    Text moneyText;
    [SerializeField]
    InputField inputfield;
    [SerializeField]
    Button cancleBtn;
    [SerializeField]
    Button beginBtn;
    [SerializeField]
    Text pointText;
    [SerializeField]
    Text resText;
    [SerializeField]
    Transform blackNode;
    [SerializeField]
    ToggleGroup togglegroup;

    /// <summary>
    /// playstate gates the animation in Update; curpoint is the face on screen, randomPoint the
    /// final face, randomSize the steps left and curStep the time since the last step.
    /// </summary>
    DuBoState playstate;
    int curpoint = 0;
    int randomPoint = 1;
    int randomSize = 10;
    float stepTime = 0.1f;
    float curStep = 0;
    // Use this for initialization

    public void Init()
    {
        inputfield.text = MinMoney().ToString();
        SetSelPoint(1);
        Hide();
    }

    void SetDuBoState(DuBoState state)
    {
        playstate = state;
        if (state == DuBoState.DuBoState_ready)
        {
            blackNode.gameObject.SetActive(false);
            cancleBtn.interactable = true;
            beginBtn.interactable = true;
            pointText.text = string.Empty;
            resText.text = string.Empty;
            curpoint = 0;
            curStep = 0;
        }
        else if(state == DuBoState.DuBoState_ing)
        {
            blackNode.gameObject.SetActive(true);
            cancleBtn.interactable = false;
            beginBtn.interactable = false;
            resText.text = string.Empty;
        }
        else
        {
            // DuBoState_end and any other state keep the shown face and result text and only hide
            // the overlay and re-enable the buttons.
            blackNode.gameObject.SetActive(false);
            cancleBtn.interactable = true;
            beginBtn.interactable = true;
        }
    }

    public void UpdateMoney()
    {
        string str = LgManager.GetLgById(46);
        moneyText.text = string.Format(str, LgManager.GetLgById(19), Game.GameDataManager.GetHotelMoneyStr());
    }

    /// <summary>
    /// The toggles must be children named "1" to "6"; this returns the first one that is on, or 0
    /// if none is.
    /// </summary>
    int GetSetPoint()
    {
        int point = 0;

        for (int i = 0; i < 6; i++)
        {
            Toggle mToggle = togglegroup.transform.Find((i + 1).ToString()).GetComponent<Toggle>();
            if (mToggle.isOn)
            {
                point = i + 1;
                break;
            }
        }

        return point;
    }

    public void SetSelPoint(int index)
    {
        for (int i = 0; i < 6; i++)
        {
            Toggle mToggle = togglegroup.transform.Find((i + 1).ToString()).GetComponent<Toggle>();
            if ( ( i + 1 ) == index)
            {
                mToggle.isOn = true;
            }
            else
            {
                mToggle.isOn = false;
            }
        }
    }

    public void Show()
    {
        transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
        UpdateMoney();
        SetDuBoState(DuBoState.DuBoState_ready);
        
    }

    long GetInputMoney()
    {
        // Empty input counts as 0; otherwise the text is parsed as a whole number.
        if(inputfield.text == string.Empty)
        {
            return 0;
        }
        long value = long.Parse(inputfield.text);
        return value;
    }

    void BeginRandom()
    {
        int setPoint = GetSetPoint();
        // Reseeds from the clock, then picks the final face (Range(1, 7) excludes 7) and 40 to 54
        // steps, so each roll animates for at least 4 seconds.
        UnityEngine.Random.InitState((int)System.DateTime.Now.Ticks);
        randomPoint = UnityEngine.Random.Range(1, 7);
        randomSize = UnityEngine.Random.Range(40, 55);
        SetDuBoState(DuBoState.DuBoState_ing);
        Game.GameDataManager.ChengJiuM.AddShaiZiCount();
    }

    public void Update()
    {
        if(playstate == DuBoState.DuBoState_ing)
        {
            //骰子动效
            curStep += Time.deltaTime;
            if(0 < randomSize && stepTime <= curStep)
            {
                // curStep is reset to 0 instead of being reduced, so each step lasts at least
                // stepTime even when a frame is long.
                curStep = 0;
                randomSize--;
                int mr = UnityEngine.Random.Range(1, 7);
                // A single reroll makes a repeated face less likely, but the reroll can still show
                // the same face again.
                if(curpoint == mr && randomSize != 0)
                {
                    mr = UnityEngine.Random.Range(1, 7);
                }
                if(randomSize == 0)
                {
                    mr = randomPoint;
                    SetDuBoState(DuBoState.DuBoState_end);

                    long inputMoney = GetInputMoney();

                    // The chosen face is read at the end of the roll; for example, a stake of
                    // 10000 on a match adds 40000.
                    if(randomPoint == GetSetPoint())
                    {
                        int beishu = 4;
                        string str1 = string.Format("{0} X {1}", LgManager.GetMoneyStr(inputMoney), beishu);
                        resText.text = string.Format(LgManager.GetLgById(263), str1);
                        Game.GameDataManager.AddMoney(inputMoney * beishu);
                        UpdateMoney();
                    }
                    else
                    {
                        resText.text = string.Format(LgManager.GetLgById(264), LgManager.GetMoneyStr(inputMoney));
                        Game.GameDataManager.DeductMoney(inputMoney);
                        UpdateMoney();
                    }



                }
                curpoint = mr;
                pointText.text = string.Format(LgManager.GetLgById(262), mr);
           }
        }
    }

    public void BtnClick( int type)
    {
        if(type == 0)
        {
            if(inputfield.text == string.Empty)
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(261), LogType.LogType_error);
                return;
            }
            // The checks run in order: empty input, then more than the hotel money, then below
            // MinMoney.
            long value = GetInputMoney();
            long hotelMoney = Game.GameDataManager.HotelMoney;
            if (hotelMoney < value)
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
                return;//金额不足 已经提示无须再提示
            }
            else if (value < MinMoney())
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(261), LogType.LogType_error);
                return;//金额不足 已经提示无须再提示
            }


            BeginRandom();
        }
        else
        {
            Hide();
            Game.GameDataManager.ChengJiuM.Save();
        }
    }
    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }

    //随机输入金钱数
    public void RandomMoney()
    {
        // Suggests 5% to 10% of hotel money, rounded down to a multiple of 100 and clamped to the
        // range 10000 to 10000000; for example, 1234567 at 7% gives 86419, which becomes 86400.
        long hotelm = Game.GameDataManager.HotelMoney;
        float per = UnityEngine.Random.Range(0.05f, 0.1f);
        long value = (long)((hotelm) * per);
        value = value / 100 * 100;
        value = (long)Mathf.Max(MinMoney(), value);
        value = (long)Mathf.Min(10000000, value);
        inputfield.text = value.ToString();
    }

    public int MinMoney()
    {
        return 10000;
    }
}
