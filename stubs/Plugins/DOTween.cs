// Stand-in for the DOTween tweening plug-in: the scripts only `using` its namespace and call nothing in it.
namespace DG.Tweening
{
    internal class DOTween { }
}
