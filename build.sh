#!/usr/bin/env bash
# Builds the site: CAPDAL.dll and the Ajax stand-in into src/bin, the npm scripts into src/javascript.
set -euo pipefail
cd "$(dirname "$0")"
# one build at a time on this machine (several sites may run from this tree)
exec 9>/tmp/cap-library-build.lock
flock 9
dotnet build CAPDAL/CAPDAL.csproj -c Release -v q -nologo
npm ci --no-audit --no-fund --silent
js=src/javascript
# the pages load jquery.pack.js again after the master page: the guard keeps the first jQuery and its plugins
{ echo 'if (!window.jQuery) {'; cat node_modules/jquery/dist/jquery.min.js; echo '}'; } > $js/jquery.pack.js
cp node_modules/jquery-ui-dist/jquery-ui.min.js node_modules/jquery-ui-dist/jquery-ui.min.css $js/
cp -r node_modules/jquery-ui-dist/images $js/
cp node_modules/jquery.quicksearch/dist/jquery.quicksearch.js $js/jquery.quickSearch2.0.js
