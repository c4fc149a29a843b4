/*
 * Declares a non-generic list interface that also exposes a settable parameterless Action
 * callback.
 */
using System;
using System.Collections;

namespace MobileClientXT.Foundation
{
    public interface IListWithUpdateTrigger : IList
    {
        Action UpdateFinishedAction { get; set; }
    }
}
