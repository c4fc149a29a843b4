/*
 * Pair of user name and password strings with no logic.
 */
using System;

namespace MobileClientXT.Domain.Sync
{
    public class UsernameToken
    {
        public String UserName { get; set; }
        public String Password { get; set; }
    }
}
