#!/bin/sh
# Stand-in for the external text editor (APP_PARAMS TEXT_EXTERN_EDIT, 'textedit.sh' in the
# program folder) that the text window's Launch Document for Printing starts with the saved
# file's path. It edits nothing: it appends the path it was started with to textedit.log
# beside itself, and exits.
echo "$1" >> "$(dirname "$0")/textedit.log"
