using TinyLocalization;

/// <summary>
/// What a popup shows: a header and a message.
/// </summary>
public abstract class PopUpBase
{
    public string header;
    public string message;
}

public class PopUpInfoMessage : PopUpBase
{
    public PopUpInfoMessage(string text, string header) { message = text; this.header = header; }
}

public class PopUpVersionConflict : PopUpBase
{
    public PopUpVersionConflict(string text, string header) { message = text; this.header = header; }
}

/// <summary>
/// Header is the localized name of the reward type, message the amount, e.g. "12,500".
/// </summary>
public class PopUpRewardMessage : PopUpBase
{
    public PopUpRewardMessage(RewardTypes rewardType, int amount)
    {
        header = LocalizationManager.Instance.GetLocalizedText(GameConstants.instance.rewardTypeDict[rewardType]._name);
        message = Strings.Score(amount);
    }
}

/// <summary>
/// Asks which save to keep; the message shows both save times.
/// </summary>
public class PopUpSelectSaveDataMessage : PopUpBase
{
    public PopUpSelectSaveDataMessage(string localTime, string cloudTime)
    {
        header = LocalizationManager.Instance.GetLocalizedText("SELECT_SAVE_DATA");
        message = LocalizationManager.Instance.GetLocalizedText("LOCAL_SAVE") + ": " + localTime + "\n"
                + LocalizationManager.Instance.GetLocalizedText("CLOUD_SAVE") + ": " + cloudTime;
    }
}
