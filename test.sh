#!/usr/bin/env bash
# Compila el programa, los stand-ins y las pruebas, y corre las pruebas bajo Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/MeltaTor.Tests.csproj -nologo -v q
PAQUETES=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
export MONO_IOMAP=all LANG=es_MX.UTF-8
# Una corrida colgada termina a los 10 minutos: antes Mono vuelca la pila de cada hilo (SIGQUIT).
# Mono corre con un HOME vacío: el diálogo de archivos no abre la última carpeta guardada en
# ~/.mono (p. ej. un Escritorio que no existe, que lo deja abierto tras un aviso).
HOME=$(mktemp -d) xvfb-run -a timeout -s QUIT -k 30 600 mono "$PAQUETES/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/bin/Debug/net48/MeltaTor.Tests.dll -parallel none -noshadow -verbose "$@"
