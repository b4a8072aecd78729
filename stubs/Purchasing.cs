// Stand-in for the store's purchase service (there is no store here): a purchase answers unpaid
// unless a test's own call has set it paid.
using System;

namespace Purchasing
{
    public static class Store
    {
        public static bool Paid { get; private set; }

        public static void SetPaidForTest(bool paid) => Paid = paid;

        public static void Purchase(string productId, Action<bool> onResult) => onResult?.Invoke(Paid);
    }
}
