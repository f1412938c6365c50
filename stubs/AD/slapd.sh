#!/usr/bin/env bash
# Stands in for the domain's directory (Active Directory) of the Atlas server: runs OpenLDAP's slapd
# on 127.0.0.1 with the files beside this script, its database in a temporary folder.
#   slapd.sh start [PORT]   loads atlas.ldif, starts slapd (default port 3890), waits until it
#                           answers and prints "PID FOLDER"
#   slapd.sh stop FOLDER    stops the slapd of that run by its pid and removes the folder
set -euo pipefail
PATH="$PATH:/usr/sbin"
here="$(cd "$(dirname "$0")" && pwd)"
case "${1:-}" in
start)
    port="${2:-3890}"
    dir="$(mktemp -d)"
    mkdir "$dir/db"
    sed -e "s|@DIR@|$dir|g" -e "s|@STUBS@|$here|g" "$here/slapd.conf" > "$dir/slapd.conf"
    slapadd -q -f "$dir/slapd.conf" -l "$here/atlas.ldif"
    slapd -f "$dir/slapd.conf" -h "ldap://127.0.0.1:$port/"
    for _ in $(seq 50); do
        if ldapsearch -x -H "ldap://127.0.0.1:$port/" -s base -b "" namingContexts >/dev/null 2>&1; then
            echo "$(cat "$dir/slapd.pid") $dir"
            exit 0
        fi
        sleep 0.1
    done
    echo "slapd does not answer on 127.0.0.1:$port" >&2
    [ -f "$dir/slapd.pid" ] && kill "$(cat "$dir/slapd.pid")"
    exit 1 ;;
stop)
    pid="$(cat "$2/slapd.pid")"
    kill "$pid"
    while kill -0 "$pid" 2>/dev/null; do sleep 0.1; done
    rm -rf "$2" ;;
*)
    echo "usage: $0 start [PORT] | stop FOLDER" >&2
    exit 2 ;;
esac
