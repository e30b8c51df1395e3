// Stands in for the Firebase SDK (Firebase, Firebase.Database): the game only has `using` lines for
// these namespaces and calls nothing in them, so each holds one empty placeholder type.
namespace Firebase
{
	internal class FirebasePlaceholder { }
}

namespace Firebase.Database
{
	internal class DatabasePlaceholder { }
}
