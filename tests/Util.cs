using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MeltaTor.Tests
{
    /// <summary>
    /// Ayudas de las pruebas: base de datos limpia, sesión y cierre de los diálogos modales.
    /// </summary>
    public static class Util
    {
        public static string Cadena => ConexionHelper.ObtenerCadenaConexion();

        /// <summary>Vacía las tablas y deja solo los almacenes MATRIZ (1) y SUCURSAL NORTE (2).</summary>
        public static void LimpiarBD()
        {
            Ejecutar(@"DELETE FROM salidas; DELETE FROM entradas; DELETE FROM lotes; DELETE FROM productos;
                       DELETE FROM usuarios; DELETE FROM historial_alertas; DELETE FROM configuracion_smtp;
                       DELETE FROM control_alertas; DELETE FROM almacenes;
                       INSERT INTO almacenes (id_almacen, almacen) VALUES (1,'MATRIZ'), (2,'SUCURSAL NORTE');");
        }

        public static int Ejecutar(string sql, params object[] valores)
        {
            using (var conn = new MySqlConnection(Cadena))
            using (var cmd = new MySqlCommand(sql, conn))
            {
                conn.Open();
                for (int i = 0; i < valores.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, valores[i]);
                return cmd.ExecuteNonQuery();
            }
        }

        public static object Escalar(string sql, params object[] valores)
        {
            using (var conn = new MySqlConnection(Cadena))
            using (var cmd = new MySqlCommand(sql, conn))
            {
                conn.Open();
                for (int i = 0; i < valores.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, valores[i]);
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>Sesión como la deja LoginForm.</summary>
        public static void Sesion(string rol, int idAlmacen, string almacen, params string[] privilegios)
        {
            MeltaTor.Sesion.UsuarioActual = new Usuario
            {
                IdUsuario = 1,
                Nombre = "prueba",
                Rol = rol,
                Almacen = almacen,
                IdAlmacen = rol == "ADMINISTRADOR_GENERAL" ? 0 : idAlmacen,
                IdAlmacenSMTP = rol == "ADMINISTRADOR_GENERAL" ? 1 : idAlmacen,
                Privilegios = new HashSet<string>(privilegios)
            };
        }

        /// <summary>
        /// Corre la acción cerrando cada ventana modal que se abra (MessageBox o un formulario
        /// con ShowDialog) y devuelve los textos que mostraron. responder trabaja una vez en cada
        /// formulario antes de que se cierre; si devuelve true, el formulario queda abierto.
        /// </summary>
        public static List<string> ConDialogos(Action accion, Func<Form, bool> responder = null)
        {
            var textos = new List<string>();
            var abiertas = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            var contestadas = new Dictionary<Form, DateTime>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Una ventana que sigue abierta mucho después de contestarla se cierra: la
                    // prueba falla con sus textos en lugar de esperar para siempre.
                    if (contestadas.TryGetValue(f, out var desde) && DateTime.Now - desde > TimeSpan.FromSeconds(30))
                    {
                        contestadas.Remove(f);
                        textos.Add("Sin cerrar: " + f.Text);
                        f.BeginInvoke(new Action(f.Close));
                    }
                    if (abiertas.Contains(f) || !f.Modal) continue;
                    abiertas.Add(f);
                    contestadas[f] = DateTime.Now;
                    textos.Add(f.Text + "|" + TextoDe(f));
                    // Fuera del Tick, para que el timer siga cerrando los diálogos anidados.
                    f.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            if (responder == null || !responder(f))
                                f.Close();
                        }
                        catch (Exception ex)
                        {
                            // El bucle modal de Mono se traga la excepción y la ventana quedaría abierta.
                            Console.WriteLine("Excepción en " + f.Text + ": " + ex);
                            textos.Add("Excepción: " + ex.Message);
                            if (!f.IsDisposed) f.Close();
                        }
                    }));
                }
            };
            timer.Start();
            try { accion(); }
            finally { timer.Stop(); timer.Dispose(); }
            return textos;
        }

        private static string TextoDe(Form f)
        {
            // El MessageBox de Mono guarda su texto en un campo privado.
            var campo = f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                         .FirstOrDefault(c => c.FieldType == typeof(string) && c.Name.Contains("text"));
            return campo?.GetValue(f) as string ?? string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text));
        }

        /// <summary>Lee un campo privado (un control de un formulario, p. ej.).</summary>
        public static T Campo<T>(object o, string nombre) =>
            (T)o.GetType().GetField(nombre, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

        /// <summary>Llama a un método privado.</summary>
        public static object Llamar(object o, string nombre, params object[] args) =>
            o.GetType().GetMethod(nombre, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
             .Invoke(o, args);
    }
}
