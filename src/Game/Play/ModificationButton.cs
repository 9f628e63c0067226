/// <summary>
/// ModButton for one given modification; its lock status is the item's saved status.
/// </summary>
public class ModificationButton : ModButton
{
    private Modification modification;

    public override void Init(Modification modification)
    {
        this.modification = modification;
        base.Init(modification);
    }

    public override Modification GetModification()
    {
        return modification;
    }

    public override LockStatus GetLockStatus()
    {
        return modification.IDAndSatatus.status;
    }
}
