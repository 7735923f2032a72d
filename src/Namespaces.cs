// Namespaces of the game that its files import, whatever types they hold.
namespace BossAlien.Localisation.Types { }
namespace CarsAndDriversEnums { }
namespace CSR.Shared.Communication.Core { }
namespace DataSerialization { }
namespace Foundation { }
namespace LocalAssets { }
namespace Logic { }
namespace NewsSystem { }
namespace ClientResources { }
namespace Core { }
namespace Languages { }
