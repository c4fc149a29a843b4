/*
 * Defines a callback signature that takes an object and a member name and returns a string.
 */
namespace MobileClientXT.Foundation
{
    public delegate string ValidationRuleDelegate(object instance, string memberName);
}
