using System;
using System.Collections;

namespace OBTAVEL
{
    /// <summary>
    /// A piece of loading that SceneLoader runs before a scene switch completes: enumerating it runs
    /// the load step by step, progress goes from 0 to 1, and identifier tells entries apart.
    /// </summary>
    public interface ILoadable : IDisposable, IEnumerable
    {
        string identifier { get; }
        float progress { get; }
    }
}
