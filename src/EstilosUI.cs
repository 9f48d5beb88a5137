/*
 * Restyles existing Guna WinForms controls in place with one shared look: a teal border of
 * 0,150,136, white fill, black or white Segoe UI 10pt text, rounded corners, and lighter teal
 * hover and focus states. Each method is independent and only overwrites properties on the control
 * it is given, so it can be called at any point after the control exists. The two image-button
 * methods also attach MouseEnter and MouseLeave handlers, and each call adds another pair. The
 * read-only, password and eye-button helpers each create a new ToolTip per call.
 */
using Guna.UI2.WinForms;
using System.Drawing;
using System.Windows.Forms;

namespace MeltaTor
{
    /// <summary>
    /// Holds no state; every member is a static method acting only on its argument.
    /// </summary>
    public static class EstilosUI
    {
        /// <summary>
        /// A null colorBorde falls back to teal, and the same colour is reused for the resting,
        /// focused and hover borders, so the border does not change when the user interacts with
        /// the combo.
        /// </summary>
        public static void AplicarEstiloComboBox(Guna2ComboBox combo, Color? colorBorde = null)
        {
            Color borde = colorBorde ?? Color.FromArgb(0, 150, 136); // verde azulado por defecto

            combo.BorderColor = borde;
            combo.BorderRadius = 6;
            combo.BorderThickness = 2;
            // OwnerDrawFixed lets the control draw its items itself at the fixed ItemHeight of 30
            // set below, and DropDownList limits the user to picking an existing item instead of
            // typing text.
            combo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            combo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            combo.FocusedColor = borde;
            combo.FocusedState.BorderColor = borde;
            combo.Font = new Font("Segoe UI", 10, FontStyle.Bold);
            combo.ForeColor = Color.Black; // tipografía negra
            combo.ItemHeight = 30;
            combo.FillColor = Color.White; // fondo claro
            combo.HoverState.FillColor = Color.FromArgb(245, 255, 250);
            combo.HoverState.BorderColor = borde;

        }

        

        /// <summary>
        /// Takes no colour argument, so every picker gets the teal border; only the hover border is
        /// a slightly lighter teal.
        /// </summary>
        public static void AplicarEstiloDatePicker(Guna2DateTimePicker picker)
        {
            Color borde = Color.FromArgb(0, 150, 136);
            Color texto = Color.Black;
            Color fondo = Color.White;

            picker.FillColor = fondo;
            picker.BorderColor = borde;
            picker.BorderRadius = 10;
            picker.BorderThickness = 2;
            picker.ForeColor = texto;
            picker.Font = new Font("Segoe UI", 10, FontStyle.Bold);
            // CustomFormat only takes effect when Format is Custom, giving a two-digit day and
            // month and a four-digit year separated by slashes.
            picker.Format = DateTimePickerFormat.Custom;
            picker.CustomFormat = "dd/MM/yyyy";

            // Hover y sombra
            picker.HoverState.BorderColor = Color.FromArgb(0, 180, 160);
            picker.HoverState.FillColor = Color.FromArgb(245, 255, 253);

            // The shadow is a pale green-grey with depth 10, deeper than the text boxes' 5, so
            // pickers stand out more.
            picker.ShadowDecoration.Enabled = true;
            picker.ShadowDecoration.Depth = 10;
            picker.ShadowDecoration.Color = Color.FromArgb(220, 240, 235);
        }

        /// <summary>
        /// colorBorde only affects the resting border; hover and focus always use fixed teal
        /// shades, so a custom colour such as red shows as red at rest and teal on hover.
        /// </summary>
        public static void AplicarEstiloTextBox(Guna2TextBox textbox, Color? colorBorde = null)
        {
            Color borde = colorBorde ?? Color.FromArgb(0, 150, 136); // verde azulado por defecto

            textbox.BorderColor = borde;
            textbox.BorderRadius = 8;
            textbox.BorderThickness = 2;
            textbox.FillColor = Color.White;
            textbox.ForeColor = Color.Black;
            textbox.Font = new Font("Segoe UI", 10, FontStyle.Regular);

            // Hover y foco
            textbox.HoverState.BorderColor = Color.FromArgb(0, 180, 160);
            textbox.HoverState.FillColor = Color.FromArgb(245, 255, 250);
            textbox.FocusedState.BorderColor = Color.FromArgb(0, 200, 180);
            textbox.FocusedState.FillColor = Color.FromArgb(240, 255, 250);

            // Sombra 3D
            textbox.ShadowDecoration.Enabled = true;
            textbox.ShadowDecoration.Depth = 5;
            textbox.ShadowDecoration.Color = Color.FromArgb(200, 220, 215);
        }
    
    
        /// <summary>
        /// Returns without doing anything for a null button; a null imagen skips the image setup
        /// and hover handlers and just centres the text.
        /// </summary>
        public static void AplicarEstiloButtonConImagen(Guna2Button button, Image imagen, Color? colorFondo = null, int tamañoImagen = 24)
        {
            if (button == null) return;
        
            // Colores por defecto
            Color bordeColor = Color.FromArgb(0, 150, 136);
            // The default fill is a dark slate, which is why the text is set to white.
            Color fondoColor = colorFondo ?? Color.FromArgb(51, 51, 76);
        
            // Configuración básica
            button.FillColor = fondoColor;
            button.ForeColor = Color.White;
            button.Font = new Font("Segoe UI", 10, FontStyle.Bold);
            button.BorderRadius = 8;
            button.BorderColor = bordeColor;
            button.BorderThickness = 2;

            // Configurar imagen
            if (imagen != null)
            {
                // The image is copied into a square bitmap of tamañoImagen pixels, so a non-square
                // source is stretched; with the default 24 the bitmap is 24 by 24.
                Bitmap resizedImage = new Bitmap(imagen, new Size(tamañoImagen, tamañoImagen));
                button.Image = resizedImage;
                button.ImageSize = new Size(tamañoImagen, tamañoImagen);
                button.ImageAlign = HorizontalAlignment.Left;
                button.TextAlign = HorizontalAlignment.Center;
                // Shifts the text 5 pixels right so it does not crowd the left-aligned image.
                button.TextOffset = new Point(5, 0);
            
                // Efecto hover en la imagen
                button.MouseEnter += (s, e) => {
                    button.ImageSize = new Size((int)(tamañoImagen * 1.2), (int)(tamañoImagen * 1.2));
                };
                button.MouseLeave += (s, e) => {
                    button.ImageSize = new Size(tamañoImagen, tamañoImagen);
                };
            }
            else
            {
                button.TextAlign = HorizontalAlignment.Center;
            }

            // Efecto hover en el botón
            button.HoverState.FillColor = Color.FromArgb(0, 180, 160);
            button.HoverState.ForeColor = Color.White;
            button.HoverState.BorderColor = Color.FromArgb(0, 200, 180);
        
            // Efecto de presionado
            button.PressedColor = Color.FromArgb(0, 120, 100);
        
            // Sombra
            button.ShadowDecoration.Enabled = true;
            button.ShadowDecoration.Depth = 5;
            button.ShadowDecoration.Color = Color.FromArgb(150, 200, 190);
        }

        /// <summary>
        /// Same approach as the rectangular variant, but the image is assigned as given, not copied
        /// into a resized bitmap; ImageSize alone sets its drawn size.
        /// </summary>
        public static void AplicarEstiloCircleButtonConImagen(Guna2CircleButton button, Image imagen, Color? colorFondo = null, int tamañoImagen = 24)
        {
            if (button == null) return;
        
            // Colores por defecto
            Color bordeColor = Color.FromArgb(0, 150, 136);
            Color fondoColor = colorFondo ?? Color.FromArgb(39, 39, 58);
        
            // Configuración básica para CircleButton
            button.FillColor = fondoColor;
            button.ForeColor = Color.White;
            button.BorderColor = bordeColor;
            button.BorderThickness = 2;
            // Clearing Text leaves the image as the only content of the circle.
            button.Text = ""; // Sin texto para que solo se vea la imagen
        
            // Configurar imagen
            if (imagen != null)
            {
                button.Image = imagen;
                button.ImageSize = new Size(tamañoImagen, tamañoImagen);
                button.ImageOffset = new Point(0, 0);
                button.ImageAlign = HorizontalAlignment.Center;
            
                // Efecto hover en la imagen
                button.MouseEnter += (s, e) => {
                    // Agrandar la imagen para el efecto hover
                    int nuevoTamano = (int)(tamañoImagen * 1.2);
                    button.ImageSize = new Size(nuevoTamano, nuevoTamano);
                    button.ShadowDecoration.Depth = 8;
                };
                button.MouseLeave += (s, e) => {
                    // Volver al tamaño original
                    button.ImageSize = new Size(tamañoImagen, tamañoImagen);
                    button.ShadowDecoration.Depth = 5;
                };
            }

            // Efecto hover en el botón
            button.HoverState.FillColor = Color.FromArgb(0, 180, 160);
            button.HoverState.BorderColor = Color.FromArgb(0, 200, 180);
        
            // Efecto de presionado
            button.PressedColor = Color.FromArgb(0, 120, 100);
        
            // Sombra
            button.ShadowDecoration.Enabled = true;
            button.ShadowDecoration.Depth = 5;
            // The four-argument FromArgb gives the teal an alpha of 100 out of 255, so the shadow
            // is partly transparent.
            button.ShadowDecoration.Color = Color.FromArgb(100, 0, 150, 136);
        
            // Asegurar que el cursor sea de mano
            button.Cursor = Cursors.Hand;
        }

        // Para cambiar dinámicamente la imagen del botón
        public static void CambiarImagenBoton(Guna2Button button, Image nuevaImagen)
        {
            // Swaps only the image; the ImageSize, alignment and hover handlers set earlier are
            // kept, and the new image is not copied into a square bitmap as in
            // AplicarEstiloButtonConImagen.
            button.Image = nuevaImagen;
        }

        /// <summary>
        /// Hover, focused and disabled states all repeat the resting colours, so the box looks the
        /// same whatever the user does with it.
        /// </summary>
        public static void AplicarEstiloTextBoxSoloLectura(Guna2TextBox textBox)
        {
            // Estilo SOLO LECTURA con la paleta de colores
            textBox.ReadOnly = true;
            textBox.FillColor = Color.FromArgb(250, 250, 250); // Gris muy claro para indicar "deshabilitado"
            textBox.BorderColor = Color.FromArgb(0, 150, 136); // Borde verde azulado
            textBox.BorderThickness = 2;
            textBox.BorderRadius = 8;
            textBox.Cursor = Cursors.Default; // Cursor normal para indicar que no es clickeable
        
            // Configurar colores de texto
            textBox.ForeColor = Color.FromArgb(80, 80, 80); // Texto gris oscuro
            textBox.Font = new Font("Segoe UI", 10, FontStyle.Regular); // Fuente normal
        
            // Alineación
            textBox.TextAlign = HorizontalAlignment.Left;
        
            // Efectos hover más sutiles para indicar no-interacción
            textBox.HoverState.BorderColor = Color.FromArgb(0, 150, 136); // Mismo color que borde normal
            textBox.HoverState.FillColor = Color.FromArgb(250, 250, 250); // Mismo fill que normal
        
            // Efectos de foco sutiles
            textBox.FocusedState.BorderColor = Color.FromArgb(0, 150, 136);
            textBox.FocusedState.FillColor = Color.FromArgb(250, 250, 250);
        
            // Estado deshabilitado para mayor claridad visual
            textBox.DisabledState.BorderColor = Color.FromArgb(0, 150, 136);
            textBox.DisabledState.FillColor = Color.FromArgb(250, 250, 250);
            textBox.DisabledState.ForeColor = Color.FromArgb(80, 80, 80);
        
            // Agregar tooltip indicativo
            var tooltip = new System.Windows.Forms.ToolTip();
            // A new ToolTip is created on every call and bound only to this text box.
            tooltip.SetToolTip(textBox, "⚠ Configuración predefinida - No editable");
        }
        /// <summary>
        /// Applies the standard text box look first with the default teal border, then adds
        /// masking, a placeholder and a tooltip on top, since the base method does not touch these
        /// properties.
        /// </summary>
        public static void AplicarEstiloTextBoxPassword(Guna2TextBox textBox)
        {
            // Aplicar estilo base
            AplicarEstiloTextBox(textBox);
        
            // Configurar para contraseña
            textBox.UseSystemPasswordChar = true;
            textBox.PasswordChar = '•';
            textBox.PlaceholderText = "Ingrese su contraseña de aplicación";
        
            // Tooltip explicativo
            var tooltip = new System.Windows.Forms.ToolTip();
            // The tooltip text mentions a key button, but this method only sets the tooltip; it
            // does not create that button.
            tooltip.SetToolTip(textBox, "Contraseña de aplicación de Google\nHaga clic en el botón 🔑 para obtener una");
        }

        /// <summary>
        /// Only styles the button at a fixed 32 by 32; showing or hiding the password is not wired
        /// up here.
        /// </summary>
        public static void AplicarEstiloBotonOjo(Guna2Button boton)
        {
            boton.Size = new Size(32, 32);
            boton.Text = "👁️";
            boton.Font = new Font("Segoe UI", 10F);
            boton.FillColor = Color.Transparent;
            boton.BorderColor = Color.FromArgb(0, 150, 136);
            boton.BorderThickness = 1;
            boton.BorderRadius = 8;
            boton.ForeColor = Color.FromArgb(0, 150, 136);
            boton.Cursor = Cursors.Hand;

            // Efectos hover
            boton.HoverState.FillColor = Color.FromArgb(0, 150, 136);
            boton.HoverState.BorderColor = Color.FromArgb(0, 150, 136);
            boton.HoverState.ForeColor = Color.White;

            // Tooltip
            var tooltip = new System.Windows.Forms.ToolTip();
            tooltip.SetToolTip(boton, "Click para mostrar/ocultar la contraseña");
        }
    }
}
