#!/usr/bin/env bash
# Sets this machine up for the app, as root; safe to run again. Points the club's web-service
# hostnames at this machine, makes a self-signed certificate for them (stubs/Server/cert/, not
# committed) and adds it to the system's trusted store, then builds and starts the web service
# stand-in (stubs/Server) on 127.0.0.1:443 in the background unless it already answers.
set -euo pipefail
cd "$(dirname "$0")/.."

HOSTS=(members.example members-portal.example portal.example partners.example club-portal.example)
CERT_DIR=stubs/Server/cert

for host in "${HOSTS[@]}"; do
    awk -v host="$host" '$1 == "127.0.0.1" { for (i = 2; i <= NF; i++) if ($i == host) found = 1 } END { exit !found }' /etc/hosts \
        || echo "127.0.0.1 $host" >> /etc/hosts
done

if [ ! -f "$CERT_DIR/server.pem" ]; then
    mkdir -p "$CERT_DIR"
    SAN=$(printf 'DNS:%s,' "${HOSTS[@]}")
    openssl req -x509 -newkey rsa:2048 -nodes -days 825 -subj "/CN=CydeLio web service stand-in" \
        -addext "subjectAltName=${SAN%,}" -keyout "$CERT_DIR/key.pem" -out "$CERT_DIR/server.pem" 2>/dev/null
fi
if ! cmp -s "$CERT_DIR/server.pem" /usr/local/share/ca-certificates/cydelio-standin.crt; then
    cp "$CERT_DIR/server.pem" /usr/local/share/ca-certificates/cydelio-standin.crt
    update-ca-certificates >/dev/null 2>&1
fi

answers() { curl -fsS -o /dev/null --max-time 5 "https://${HOSTS[0]}/empresa/" 2>/dev/null; }

if ! answers; then
    dotnet build stubs/Server -v q -nologo >/dev/null
    nohup dotnet stubs/Server/bin/Debug/net10.0/Server.dll --urls https://127.0.0.1:443 \
        --Kestrel:Certificates:Default:Path="$PWD/$CERT_DIR/server.pem" \
        --Kestrel:Certificates:Default:KeyPath="$PWD/$CERT_DIR/key.pem" \
        > stubs/Server/server.log 2>&1 &
    for _ in $(seq 60); do answers && break; sleep 1; done
    answers || { cat stubs/Server/server.log; exit 1; }
fi
echo "web service stand-in answers on https://${HOSTS[0]}/"
