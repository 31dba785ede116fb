#!/usr/bin/env bash
# Builds and serves the site on http://127.0.0.1:${PORT:-8080} until stopped (Ctrl+C).
# Its database is 004_comzaltaniaworkUI/App_Data/card.db, made from schema.sql when missing.
source "$(dirname "${BASH_SOURCE[0]}")/site.sh"
PORT=${PORT:-8080}
RUN="$ROOT/.run/site"
ensure_packages
build
trap 'stop_site "$RUN"' EXIT INT TERM
start_site "$ROOT/004_comzaltaniaworkUI" "$PORT" "$RUN"
echo "serving http://127.0.0.1:$PORT/ (admin / admin123)"
wait
