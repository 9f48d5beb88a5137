/*
 * Shows four summary tiles at the top (user, role, alert email, warehouse) and a column of three
 * side buttons that swap a view into the central panel. The constructor styles the buttons,
 * highlights the first one and loads its view, reapplies the tile layout, and wires the clicks.
 * The tile labels keep their placeholder text until the host calls CargarDatos, which also looks
 * up the alert email in MySQL. Every button click goes through CambiarBotonActivo, which recolours
 * the shared botones list, and then through CargarUserControlEnPanel, which disposes the old view
 * before adding the new one.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Guna.UI2.WinForms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MeltaTor
{
    public partial class Home : UserControl
    {
        /// <summary>
        /// Read once per Home instance; every CargarDatos call opens a fresh connection with it.
        /// </summary>
        private readonly string cadenaConexion = ConexionHelper.ObtenerCadenaConexion();
        private Button botonActivo = null;
        /// <summary>
        /// Replaced in the constructor by the three side buttons. CambiarBotonActivo resets only
        /// buttons in this list, so a button left out would keep its highlight.
        /// </summary>
        private readonly List<Button> botones = new List<Button>();
        private readonly Color colorNormal = Color.White;
        private readonly Color colorActivo = Color.FromArgb(51, 51, 76);

        public Home()
        {
            InitializeComponent();
            // Anchored to all four edges instead of docked, so the control keeps its offsets and
            // stretches with its parent.
            this.Dock = DockStyle.None;
            this.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            // Agrupar botones de la derecha
            botones = new List<Button> { btnDA, btnSoporte, btnHistorial };
            // Must run before any highlighting, because it sets every button back to white. A
            // highlight applied earlier would be lost.
            EstilizarBotones(botones);
            CambiarBotonActivo(btnDA);
            CargarUserControlDA(); // Carga inicial

            // Panels superiores
            ConfigurarPanelTop(pnlUser, picUser, labeluser, Properties.Resources.usuario);
            // Gives each tile the same padding, font and 50-pixel icon strip.
            ConfigurarPanelTop(pnlRol, picRol, labelrol, Properties.Resources.cuentas);
            ConfigurarPanelTop(pnlCorreo, picCorreo, labelcorreoalert, Properties.Resources.correo);
            ConfigurarPanelTop(pnlAlmacen, picAlmacen, labelalmacen, Properties.Resources.almacen);

            // Click botones derecha
            btnDA.Click += (s, e) => CargarUserControlDA();
            btnSoporte.Click += (s, e) => CargarUserControlSoporte();
            btnHistorial.Click += (s, e) => CargarUserControlHistorial();
        }

        /// <summary>
        /// Fills the tiles from the given strings plus an email read from the database. Runs on
        /// every call, so it can be repeated to refresh the tiles.
        /// </summary>
        public void CargarDatos(string usuario, string rol, string almacen)
        {
            try
            {
                string correoConfigurado = "No configurado";

                // Without the ConfigurarCorreo privilege no query runs, and the tile shows "No
                // autorizado".
                bool puedeVer = MainForm.HasPrivilege("ConfigurarCorreo");

                if (puedeVer)
                {
                    using (var conn = new MySqlConnection(cadenaConexion))
                    {
                        conn.Open();
                        // A general admin always reads warehouse id 1; any other user reads their
                        // own warehouse.
                        int idAlmacen = Sesion.UsuarioActual.EsAdminGeneral ? 1 : Sesion.UsuarioActual.IdAlmacen;

                        string sql = @"
                    SELECT correo_smtp
                    FROM configuracion_smtp
                    WHERE id_almacen = @id
                    LIMIT 1";

                        using (var cmd = new MySqlCommand(sql, conn))
                        {
                            cmd.Parameters.AddWithValue("@id", idAlmacen);
                            // Returns null when no row matches and DBNull when the column is NULL.
                            // Both cases show "No configurado".
                            var result = cmd.ExecuteScalar();

                            correoConfigurado = (result != null && result != DBNull.Value)
                                ? result.ToString()
                                : "No configurado";
                        }
                    }
                }
                else
                {
                    correoConfigurado = "No autorizado";
                }

                // Mostrar en labels
                labeluser.Text = "Usuario:\n" + usuario;
                labelrol.Text = "Rol:\n" + rol;
                labelalmacen.Text = "Almacén:\n" + almacen;
                // The colour chosen below depends on this exact text: yellow for "No configurado",
                // red for "No autorizado", white for an actual address.
                labelcorreoalert.Text = "Correo Alertas:\n" + correoConfigurado;

                // Cambiar color según estado
                if (correoConfigurado == "No configurado")
                    labelcorreoalert.ForeColor = Color.FromArgb(255, 193, 7);      // Amarillo
                else if (correoConfigurado == "No autorizado")
                    labelcorreoalert.ForeColor = Color.FromArgb(220, 53, 69);     // Rojo
                else
                    labelcorreoalert.ForeColor = Color.White;                     // Blanco normal
            }
            catch (Exception ex)
            {
                // If the failure happens before the labels are set, the user, role and warehouse
                // tiles keep their earlier text. Only the email tile is marked as an error.
                MessageBox.Show("Error al cargar datos del Home:\n" + ex.Message,
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                labelcorreoalert.Text = "Correo Alertas:\nError";
                labelcorreoalert.ForeColor = Color.FromArgb(220, 53, 69);
            }
        }

        // Estilo botones derecha bordes redondos
        private void EstilizarBotones(List<Button> botones)
        {
            foreach (var btn in botones)
            {
                btn.FlatStyle = FlatStyle.Flat;
                btn.FlatAppearance.BorderSize = 0;
                btn.BackColor = Color.White;
                btn.ForeColor = Color.Black;
                btn.Font = new Font("Segoe UI", 10, FontStyle.Bold);

                // The corners are arcs of a 15-pixel box taken from the button's current size. For
                // a 190×70 button they sit at (0,0), (175,0), (175,55) and (0,55). The shape is
                // not recomputed if the button is later resized.
                int radius = 15;
                GraphicsPath path = new GraphicsPath();
                path.StartFigure();
                path.AddArc(0, 0, radius, radius, 180, 90);
                path.AddArc(btn.Width - radius, 0, radius, radius, 270, 90);
                path.AddArc(btn.Width - radius, btn.Height - radius, radius, radius, 0, 90);
                path.AddArc(0, btn.Height - radius, radius, radius, 90, 90);
                path.CloseFigure();
                btn.Region = new Region(path);

                // After the default drawing, traces a soft gray outline along the same path that
                // clips the button. Each button's handler keeps its own path alive.
                btn.Paint += (s, e) =>
                {
                    e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    using (Pen p = new Pen(Color.FromArgb(200, Color.Gray), 1))
                    {
                        e.Graphics.DrawPath(p, path);
                    }
                };
            }
        }

        private void CambiarBotonActivo(Button btn)
        {
            // A null argument leaves every highlight unchanged.
            if (btn == null) return;

            // Restablecer color de todos
            foreach (var b in botones)
            {
                b.BackColor = colorNormal;
                b.ForeColor = Color.Black;
            }

            // Activar el botón seleccionado
            btn.BackColor = colorActivo;
            btn.ForeColor = Color.White;
            botonActivo = btn;
        }

        // Carga inicial
        private void CargarUserControlDA()
        {
            CambiarBotonActivo(btnDA);
            CargarUserControlEnPanel(new InfoDeA());
        }

        private void CargarUserControlSoporte()
        {
            CambiarBotonActivo(btnSoporte);
            CargarUserControlEnPanel(new Support());
        }

        // Método para cargar Historial solo cuando se da click
        private void CargarUserControlHistorial()
        {
            try
            {
                // Verificar permiso
                var mainForm = this.FindForm();
                // FindForm returns null while the control is not yet placed on a form.
                if (mainForm == null)
                {
                    MessageBox.Show("No se pudo verificar privilegios: ventana principal no encontrada.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // If the privilege is missing, AsegurarPrivilegio is given the form and the
                // privilege name. When it returns false, the current view and highlight stay as
                // they were.
                if (!TieneAccesoHistorial())
                {
                    if (!MainForm.AsegurarPrivilegio(mainForm, "VerHistorial", "acceder al historial"))
                        return;
                }

                // Si tiene permisos, cargar normalmente
                CambiarBotonActivo(btnHistorial);
                CargarUserControlEnPanel(new Historial());
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error al cargar historial: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private bool TieneAccesoHistorial()
        {
            return MainForm.HasPrivilege("VerHistorial");
        }

        private void CargarUserControlEnPanel(UserControl userControl)
        {
            // Each switch builds a new view, so nothing from a previous visit is kept.
            // La vista anterior se libera: quitarla del panel no suelta sus controles.
            var anteriores = new Control[pnlContenedor.Controls.Count];
            // The old views are copied out first because Clear empties the collection. Once they
            // are removed they can be disposed safely.
            pnlContenedor.Controls.CopyTo(anteriores, 0);
            pnlContenedor.Controls.Clear();
            foreach (var anterior in anteriores) anterior.Dispose();
            // Fills whatever space the side column and the top row leave in the container.
            userControl.Dock = DockStyle.Fill;
            pnlContenedor.Controls.Add(userControl);
        }

        // Estilizar panels superiores
        private void ConfigurarPanelTop(Panel panel, PictureBox pic, Label lbl, Image icon)
        {
            panel.Dock = DockStyle.Fill;
            panel.BackColor = Color.Transparent;
            panel.Padding = new Padding(10);

            pic.Dock = DockStyle.Top;
            pic.SizeMode = PictureBoxSizeMode.Zoom;
            // Fixes the icon strip at 50 pixels; the label fills the rest of the padded tile.
            pic.Height = 50;
            pic.Image = icon;

            lbl.Dock = DockStyle.Fill;
            lbl.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            lbl.ForeColor = Color.White;
            lbl.TextAlign = ContentAlignment.MiddleCenter;

            // The label is added before the picture, as in the designer. This way the picture
            // takes the top strip and the label gets the remainder.
            panel.Controls.Add(lbl);
            panel.Controls.Add(pic);
        }
    }
}
