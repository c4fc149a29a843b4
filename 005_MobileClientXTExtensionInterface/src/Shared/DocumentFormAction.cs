/*
 * Bit-flag document actions that can be combined; for example, save | print gives 3, and none is
 * 0.
 */
using System;

namespace MobileClientXT.ExtensionInterface.Shared
{
    public class DocumentFormAction
    {
        [Flags]
        public enum DocumentAction
        {
            none = 0,
            save = 1,
            print = 2,
            email = 4,
            external = 8
        };
    }
}
