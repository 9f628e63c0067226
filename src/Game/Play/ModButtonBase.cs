/*
 * Base for buttons set up from one modification, reporting it, its lock status and active flag.
 */
using UnityEngine;

public abstract class ModButtonBase : MonoBehaviour
{
    protected bool isActive = true;
    public bool IsActive { get { return isActive; } }

    public abstract void Init(Modification modification);
    public abstract Modification GetModification();
    public abstract LockStatus GetLockStatus();
    public abstract void SetActivate(bool _isActive);
}
