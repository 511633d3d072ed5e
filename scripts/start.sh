#!/usr/bin/env bash
# Starts the services if they are not running, builds if needed and runs GALBEVIA.exe VERB ARGS...
# (no verb: the main window; under Xvfb where there is no display).
source "$(dirname "$0")/services.sh"
cd "$root"
exe="$root/bin/Debug/net48/GALBEVIA.exe"
if [ ! -f "$exe" ] || [ -n "$(find Articles Bonuses Common Contenst Contest Discounts Dostawy ECommerce Enova Integrations KSeF stubs start GALBEVIA.csproj -newer "$exe" -type f -not -path "stubs/Servers/*" | head -1)" ]; then
    dotnet build -nologo -v q GALBEVIA.csproj >&2
fi
if [ -z "$DISPLAY" ] && [ $# -eq 0 ]; then
    exec xvfb-run -a -s "-screen 0 1280x1024x24" mono "$exe" "$@"
fi
exec mono "$exe" "$@"
