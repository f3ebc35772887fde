#!/usr/bin/env bash
# Prepares this machine for the BranoZo cloud stand-in (BranoZoCloud.exe) at the host of an app key's
# BaseUrl (default branozo.test): a throw-away CA, trusted in Mono's store with cert-sync
# (Ion.BranoZo.Client checks the server's certificate with Mono's defaults), the stand-in's
# certificate for keycloak.<host>, organization.api.<host>, device.api.<host> and media.api.<host>
# as <dir>/server.pfx (no password), and those names on 127.0.0.1 in /etc/hosts (which needs root).
# Usage: bash setup.sh [host] [dir]    (dir defaults to /tmp/branozo-cloud)
set -e
host="${1:-branozo.test}"
dir="${2:-/tmp/branozo-cloud}"
names="keycloak.$host organization.api.$host device.api.$host media.api.$host"
mkdir -p "$dir"
cd "$dir"

# Each run's CA has a name of its own: cert-sync files a CA under its name's hash.
openssl req -x509 -newkey rsa:2048 -nodes -days 30 -subj "/CN=BranoZo stand-in CA $(date +%s%N)" -keyout ca.key -out ca.crt 2>/dev/null
openssl req -newkey rsa:2048 -nodes -subj "/CN=device.api.$host" -keyout server.key -out server.csr 2>/dev/null
echo "subjectAltName=$(printf 'DNS:%s,' $names | sed 's/,$//')" > server.ext
openssl x509 -req -days 30 -in server.csr -CA ca.crt -CAkey ca.key -CAcreateserial -extfile server.ext -out server.crt 2>/dev/null
# Mono reads PKCS#12 only with the older SHA1-3DES protection.
openssl pkcs12 -export -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1 -in server.crt -inkey server.key -passout pass: -out server.pfx
cert-sync --user ca.crt >/dev/null

grep -q "[[:space:]]device\.api\.$host\([[:space:]]\|$\)" /etc/hosts || echo "127.0.0.1 $names" >> /etc/hosts
