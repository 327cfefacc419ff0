using System;

namespace DalsaNo.Common.ChainedRules.Interfaces
{
    /// <summary>
    /// One rule of a chain: builds the result when CanConstruct accepts the input, otherwise asks Next.
    /// </summary>
    public interface IChainedFactory<TResult, TInput>
    {
        Predicate<TInput> CanConstruct { get; set; }
        IChainedFactory<TResult, TInput> Next { get; set; }
        TResult Construct(TInput input);
    }
}
