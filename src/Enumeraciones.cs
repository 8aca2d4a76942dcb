namespace Indices_Selbero
{
    /// <summary>
    /// Motores de base de datos; el código compara ToString() con ClassParametros.BaseDatosDefecto.
    /// </summary>
    public enum TipoBd { Access, SqlServer }

    /// <summary>
    /// Tipos de sentencia que arma ClassBaseDatos.SqlGraba.
    /// </summary>
    public enum TipoGrabacion { INSERT, UPDATE, DELETE }

    public enum ValoresEnteros { cero = 0, dos = 2 }

    /// <summary>
    /// Tablas virtuales: listas fijas de ClassBaseDatos.RegCombo.
    /// </summary>
    public enum TbVir
    {
        ApvTipo, EstCivil, FormaPago, FormatoContrato, TipoContrato, TipoCotIsapre, TipoCtaBancaria, TipoGrat,
        TipoSueldo, Jubilado, Sexo, TipoHabDesc, SeInclCcaf, Moneda, MonedaEq, Monedas, MesLab, CalcGrat,
        CalcHr100, CalcHr50, CalcVac, TipoHd, MovPerTipo, GratZona, IfrsGrupo, IfrsFam, TipoComprobante,
        Prioridad, EstadoTareas, SiiHacer, SiiArchDesde, SiiTipoArch, Centralizaciones, Libros, TipoBol,
        Modulos, TiposUsuarios, RegimTrib, SiiObsTipo, TipoPresu
    }

    /// <summary>
    /// Tablas de la base de datos principal.
    /// </summary>
    public enum Tablas
    {
        AfijoParam, Afp, Bancos, Cargos, Ccaf, CentroCosto, CentroFamilia, CentroGranFam, Ciudad, Clientes,
        Comuna, CondPago, DetalleIngresos, Empresas, FechaPago, HaberesyDesc, HorarioTabla, Isapre,
        LIBROCOMPRAS, LIBROVENTAS, LibroHonorarios, LibroIngresos, Mutual, OC, OcProductos, PLCUENT,
        PlcueIfrs, ProdTram, Region, StockTram, Usuarios, VtasProductosTram,
        DetalleHonorarios, DETALLECOMPRAS, DETALLEVENTAS, UltimaCta, Centralizaciones, Comprobantes, Fut
    }

    /// <summary>
    /// Libros contables; sus nombres se comparan con los textos de los llamadores.
    /// </summary>
    public enum Libros { Compras, Ventas, Honorarios, Ingresos }

    /// <summary>
    /// Nombres de las tablas de encabezado y detalle en los DataSet de los libros.
    /// </summary>
    public enum EncabDetalle { Encabezamiento, Detalle }

    /// <summary>
    /// Lo que revisan los Validador de los libros de honorarios.
    /// </summary>
    public enum Validadores { Cuenta, CuentaDet, CentroCosto, Numero, Rut }

    /// <summary>
    /// Tipos de campo que arma SqlGraba (ver Subruti.CampoTipo).
    /// </summary>
    public enum TiposCampos { Numero, Caracter, Fecha }
}
