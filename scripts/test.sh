#!/usr/bin/env bash
# Builds, starts a copy of the site on port ${TEST_PORT:-18080} with a new database of its own
# (under .run/test/, never the one start.sh serves), runs the HTTP tests against it and stops it.
source "$(dirname "${BASH_SOURCE[0]}")/site.sh"
PORT=${TEST_PORT:-18080}
RUN="$ROOT/.run/test"
SITE="$RUN/site"
ensure_packages
build
stop_site "$RUN"
rm -rf "$RUN"
mkdir -p "$SITE/App_Data"
UI="$ROOT/004_comzaltaniaworkUI"
cp -r "$UI/bin" "$UI/Views" "$UI/Global.asax" "$UI/Web.config" "$SITE/"
cp "$UI/App_Data/schema.sql" "$SITE/App_Data/"
trap 'stop_site "$RUN"' EXIT
start_site "$SITE" "$PORT" "$RUN"
SITE_URL="http://127.0.0.1:$PORT" SITE_DB="$SITE/App_Data/card.db" \
  dotnet test "$ROOT/tests/com.zaltania.work.Tests.csproj" --no-build -nologo
