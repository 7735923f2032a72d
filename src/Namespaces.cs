// Namespaces of the game that its files import, whatever types they hold.
namespace BossAlien.Localisation.Types { }
