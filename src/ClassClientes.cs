using System;
using System.Data;
using System.Text;

namespace Indices_Selbero
{
    /// <summary>
    /// Cliente de la tabla Clientes, buscado por su RUT.
    /// </summary>
    class ClassClientes
    {
        private int CRut = 0;
        private string Rs = "";
        private DataTable DtCliente = new DataTable();

        public int C_CRut
        {
            get { return CRut; }
            set { CRut = value; }
        }
        /// <summary>
        /// Nombre o razón social seguido de los apellidos, como lo arma ClassBaseDatos.LlenaRs.
        /// </summary>
        public string Rs_
        {
            get { return Rs; }
        }

        public void RecuperaDatos()
        {
            ClassBaseDatos Bd = new ClassBaseDatos();
            DtCliente = Bd.TablaConFiltro(new StringBuilder("SELECT * FROM " + Tablas.Clientes.ToString() + " WHERE CRut=?"), new object[] { CRut });
            Rs = "";
            if (DtCliente.Rows.Count > 0)
            {
                Rs = Bd.LlenaRs(ref DtCliente, CRut.ToString());
            }
        }
    }
}
