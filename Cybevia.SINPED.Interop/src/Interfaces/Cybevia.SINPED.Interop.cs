namespace Cybevia.SINPED.Interop.Interfaces {
}
namespace Cybevia.SINPED.Interop.Interfaces.SINTEGRA {
}
namespace Cybevia.SINPED.Interop.Interfaces.SPED {
}
namespace Cybevia.SINPED.Interop.Interfaces.SpedFiscal {
}
