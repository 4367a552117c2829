namespace Comet.Common.Contracts.Interfaces
{
    /// <summary>
    /// Non-blocking gate that at most one holder may acquire at a time.
    /// </summary>
    public interface IBinaryGate
    {
        //acquires the gate and returns true or fails to acquire it, returns false and immediately returns
        //never blocks.  Always remember to release if you acquire.
        bool TryAcquire();
        /// <summary>
        /// Call only after a successful TryAcquire.
        /// </summary>
        void Release();
    }
}
