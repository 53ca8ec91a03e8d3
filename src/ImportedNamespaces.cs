// Namespaces the scripts import; no type of the game lives in them.
namespace OBTAVEL.Scene { }
namespace OBTAVEL_Prototype { }
namespace Sweet { }
