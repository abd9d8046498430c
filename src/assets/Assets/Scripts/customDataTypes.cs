// the namespace GUIInterface and GameController import
namespace customDataTypes
{
}
