#!/usr/bin/env bash
# Stand-in for the federal portal servers: their TLS certificate. Makes (once) a self-signed
# certificate for localhost, gives it to each HTTPS port of the stand-in (Mono's HttpListener reads
# ~/.config/.mono/httplistener/<port>.cer and <port>.pvk) and trusts it on the machine
# (update-ca-certificates; Debian's ca-certificates-mono copies it into Mono's store).
# Usage: trust-localhost.sh [PORT...]   (default: 8443 8444 8445, the federal main, reserve and
# full-package ports of StandInServers)
set -euo pipefail

ports=("$@")
[ ${#ports[@]} -gt 0 ] || ports=(8443 8444 8445)
config="${XDG_CONFIG_HOME:-$HOME/.config}"
dir="$config/stationclient-standin"
listener="$config/.mono/httplistener"
trusted=/usr/local/share/ca-certificates/stationclient-standin-localhost.crt
sudo=""
[ "$(id -u)" = 0 ] || sudo=sudo

mkdir -p "$dir" "$listener"
if [ ! -f "$dir/cert.pem" ] || [ ! -f "$dir/localhost.cer" ] || [ ! -f "$dir/localhost.pvk" ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -keyout "$dir/key.pem" -out "$dir/cert.pem" -days 3650 \
    -subj "/O=StationClient stand-in servers/CN=localhost" -addext "subjectAltName=DNS:localhost,IP:127.0.0.1" 2> /dev/null
  openssl x509 -in "$dir/cert.pem" -outform DER -out "$dir/localhost.cer"
  openssl rsa -in "$dir/key.pem" -outform PVK -pvk-none -out "$dir/localhost.pvk" 2> /dev/null
  chmod 600 "$dir/key.pem" "$dir/localhost.pvk"
fi

for port in "${ports[@]}"; do
  install -m 644 "$dir/localhost.cer" "$listener/$port.cer"
  install -m 600 "$dir/localhost.pvk" "$listener/$port.pvk"
done

$sudo install -m 644 "$dir/cert.pem" "$trusted"
# Mono's store files certificates by subject hash and cert-sync adds none whose file is there, so
# an older certificate of ours would keep the new one out: drop it, cert-sync puts back the current.
$sudo rm -f "/usr/share/.mono/new-certs/Trust/$(openssl x509 -in "$dir/cert.pem" -noout -subject_hash)".*
$sudo update-ca-certificates > /dev/null
echo "localhost certificate trusted; https ports: ${ports[*]}"
