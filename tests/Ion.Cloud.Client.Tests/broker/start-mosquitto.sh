#!/usr/bin/env bash
# Starts mosquitto on 127.0.0.1 for the Ion.Cloud.Client tests: MQTT over WebSocket with TLS and a
# required client certificate on port 443, where the IoT hub client connects, and plain MQTT on
# port 1883 for the test's hub side. A throw-away CA, the broker's certificate and the device's
# certificate (device.pfx, no password; server.pfx for other test servers) are made in $ION_TEST_MQTT_CERTS (default
# /tmp/ion-test-mqtt). Port 443 needs root, so the broker keeps running as root. Nothing is done
# when a broker already listens on 127.0.0.1:443.
set -e
if (exec 3<>/dev/tcp/127.0.0.1/443) 2>/dev/null; then
    echo "A broker already listens on 127.0.0.1:443."
    exit 0
fi
dir="${ION_TEST_MQTT_CERTS:-/tmp/ion-test-mqtt}"
mkdir -p "$dir"
cd "$dir"

# Each run's CA has a name of its own: cert-sync files a CA under its name's hash, and replacing an
# earlier run's CA of the same name leaves Mono's store without either.
openssl req -x509 -newkey rsa:2048 -nodes -days 30 -subj "/CN=Ion test CA $(date +%s%N)" -keyout ca.key -out ca.crt 2>/dev/null
openssl req -newkey rsa:2048 -nodes -subj "/CN=127.0.0.1" -keyout server.key -out server.csr 2>/dev/null
printf "subjectAltName=IP:127.0.0.1,DNS:localhost\n" > server.ext
openssl x509 -req -days 30 -in server.csr -CA ca.crt -CAkey ca.key -CAcreateserial -extfile server.ext -out server.crt 2>/dev/null
openssl req -newkey rsa:2048 -nodes -subj "/CN=test-device" -keyout device.key -out device.csr 2>/dev/null
openssl x509 -req -days 30 -in device.csr -CA ca.crt -CAkey ca.key -CAcreateserial -out device.crt 2>/dev/null
# Mono reads PKCS#12 only with the older SHA1-3DES protection.
openssl pkcs12 -export -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1 -in device.crt -inkey device.key -passout pass: -out device.pfx
# The broker's certificate with its key, for the HTTPS servers the cloud service tests play (DPS).
openssl pkcs12 -export -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1 -in server.crt -inkey server.key -passout pass: -out server.pfx
# Mono's HttpClient checks server certificates against Mono's own store only: trust the test CA there
# (the DPS client connects to localhost, which the server certificate names).
cert-sync --user ca.crt >/dev/null
chmod 644 ./*

cat > mosquitto.conf <<CONF
user root
allow_anonymous true
listener 1883 127.0.0.1
listener 443 127.0.0.1
socket_domain ipv4
protocol websockets
cafile $dir/ca.crt
certfile $dir/server.crt
keyfile $dir/server.key
require_certificate true
CONF

mosquitto -c "$dir/mosquitto.conf" -d
