/*
 * Contract for a typed, executable, disposable behavior that is matched against a
 * PhotographResult.
 */
using System;

namespace SWANApplication
{
    public interface IStoredBehavior
    {
        StoredBehaviorType Type { get; }

        bool IsEnable { get; }

        bool Equals(PhotographResult target);

        void Dispose();

        void Execute();
    }

    public enum StoredBehaviorType
    {
        /// <summary>
        /// As the first member, this is the enum's default value.
        /// </summary>
        Unknown,

        Rotate,

        Move,
    }
}
