// GUIInterface and GameController import this namespace; nothing of it is used beyond the import, so it is declared empty.
namespace customDataTypes
{
}
