// Stand-in for Unity IAP's UnityEngine.Purchasing.Extension (module types) and the empty UnityEngine.Purchasing.Security.
namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
    }

    public abstract class AbstractPurchasingModule : IPurchasingModule
    {
    }
}

namespace UnityEngine.Purchasing.Security
{
    // Placeholder so that the namespace exists; src imports it and uses nothing from it.
    internal static class SecurityPlaceholder
    {
    }
}
