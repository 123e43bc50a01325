// Espacios de nombres que las páginas importan y que no tienen tipos propios.
namespace RenvoBex.Clases { }
namespace RenvoBex.Vistas { }
namespace RenvoBex.Catalogo { }
namespace RenvoBex.Tablas { }
namespace RenvoBex.Resources { }
namespace RenvoBex.ClasesSistema { }
namespace RenvoBex.CapaNegocios { }
namespace RenvoBex.CapaNegociosQUARITEC { }
namespace RenvoBex.Services.Consumo.Errores { }
namespace RenvoBex.WebService.Servicios { }
