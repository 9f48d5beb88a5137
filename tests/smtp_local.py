# Servidor SMTP local de las pruebas de correo (aiosmtpd): solo 127.0.0.1, STARTTLS obligatorio con el
# certificado dado y un usuario/clave fijos. Por cada mensaje escribe en la carpeta de salida N.txt
# (asunto y destinatarios) y los adjuntos como N_nombre. Corre hasta que se cierra su entrada estándar.
# Uso: python3 smtp_local.py PUERTO CERT KEY CARPETA USUARIO CLAVE
import email, email.policy, pathlib, ssl, sys
from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult

puerto, cert, key, carpeta, usuario, clave = sys.argv[1:7]


class Guardar:
    n = 0

    async def handle_DATA(self, server, session, envelope):
        Guardar.n += 1
        msg = email.message_from_bytes(envelope.content, policy=email.policy.default)
        pathlib.Path(carpeta, f"{Guardar.n}.txt").write_text(f"{msg['subject']}\n{','.join(envelope.rcpt_tos)}\n")
        for adjunto in msg.iter_attachments():
            pathlib.Path(carpeta, f"{Guardar.n}_{adjunto.get_filename()}").write_bytes(adjunto.get_payload(decode=True))
        return "250 OK"


def autenticar(server, session, envelope, mechanism, auth_data):
    return AuthResult(success=auth_data.login.decode() == usuario and auth_data.password.decode() == clave)


contexto = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
contexto.load_cert_chain(cert, key)
# El SmtpClient de Mono negocia TLS 1.0 con firmas SHA1, que OpenSSL 3 rechaza por defecto.
contexto.minimum_version = ssl.TLSVersion.TLSv1
contexto.set_ciphers("DEFAULT:@SECLEVEL=0")
servidor = Controller(Guardar(), hostname="127.0.0.1", port=int(puerto), tls_context=contexto,
                      require_starttls=True, auth_required=True, authenticator=autenticar)
servidor.start()
print("listo", flush=True)
sys.stdin.read()
servidor.stop()
