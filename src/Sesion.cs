namespace MeltaTor
{
    public static class Sesion
    {
        public static Usuario UsuarioActual { get; set; }
        /// <summary>
        /// Returns 0 while no user is set.
        /// </summary>
        public static int IdUsuario => UsuarioActual?.IdUsuario ?? 0;
    }
}
