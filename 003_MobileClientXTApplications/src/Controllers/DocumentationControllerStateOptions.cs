
/*
 * Declares two empty option classes with no members, one named for new and one for edit
 * documentation.
 */
namespace MobileClientXT.Applications.Controllers
{
	public class DocumentationNewOptions
	{
	}

	public class DocumentationEditOptions
	{
	}
}
