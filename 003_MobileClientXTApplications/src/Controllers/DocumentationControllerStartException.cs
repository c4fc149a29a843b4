/*
 * Defines an exception that holds only a message, which it passes unchanged to the base Exception.
 */
using System;

namespace MobileClientXT.Applications.Controllers
{
	public class DocumentationControllerStartException : Exception
	{
		public DocumentationControllerStartException(string message) : base(message)
		{
        }
	}
}
